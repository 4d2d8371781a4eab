/*
 * Guesses the text encoding of a raw byte array through a series of checks, any of which can
 * return early. Low control bytes, 0x7F or 0xFF mark the data as binary, unless a zero byte
 * followed by a 7-bit byte is seen first, which yields UTF-16LE. Pure 7-bit data without ESC is
 * ASCII, and an ESC designation sequence yields code page 50220. Otherwise three independent scans
 * score SJIS, EUC and UTF-8 byte patterns, and only a strict highest score picks the result; null
 * means binary or no clear winner.
 */
using System.Text;

namespace OC {
    //文字コード判別
    #region Enc
    static class Enc {
        //文字コード判定
        public static Encoding GetCode(byte[] bytes) {
            int len = bytes.Length;
            bool b = false;
            int i;
            byte c;
            //Filter
            for (i = 0; i < len; i++)
            {
                c = bytes[i];
                // Any byte in this set flags the data, but the scan goes on so a later zero byte
                // can still identify UTF-16LE; e.g. 41 00 42 00 returns Unicode at the first 00
                // because 42 follows it.
                if (c <= 0x06 || c == 0x7F || c == 0xFF)
                {
                    b = true;
                    //UTF-16LE?
                    if (c == 0x00 && i < len - 1 && bytes[i + 1] <= 0x7F)
                        return Encoding.Unicode;
                }
            }
            // Reached only when no zero byte was followed by a 7-bit byte; any flagged byte then
            // makes the array count as binary.
            if (b) return null;

            //0または多分ASCII
            bool flg = true;
            for (i = 0; i < len; i++)
            {
                c = bytes[i];
                // ESC is excluded here because it starts the escape sequences checked next; any
                // high byte also rules out ASCII.
                if (c == 0x1B || 0x80 <= c)
                {
                    flg = false;
                    break;
                }
            }
            if (flg) return Encoding.ASCII;
            //多分JIS
            for (i = 0; i < len - 2; i++)
            {
                c = bytes[i];
                byte c1 = bytes[i + 1];
                byte c2 = bytes[i + 2];
                // Every recognised three- or six-byte designation after ESC returns the same code
                // page; the loop bound keeps c1 and c2 in range, and the len - 3 and len - 5
                // guards do the same for the longer sequences.
                if (c == 0x1b)
                {
                    if (c1 == 0x24 && c2 == 0x40)
                    {//JIS X 0208 1978
                        return Encoding.GetEncoding(50220);
                    }
                    else if (c1 == 0x24 && c2 == 0x42)
                    {//JIS X 0208 1983
                        return Encoding.GetEncoding(50220);
                    }
                    else if (c1 == 0x28 && (c2 == 0x42 || c2 == 0x4a))
                    {//ASCII, JIS X 0201 ローマ字
                        return Encoding.GetEncoding(50220);
                    }
                    else if (c1 == 0x28 && c2 == 0x49)
                    {//JIS X 0201 カナ
                        return Encoding.GetEncoding(50220);
                    }
                    else if (i < len - 3)
                    {
                        byte c3 = bytes[i + 3];
                        if (c1 == 0x24 && c2 == 0x28 && c3 == 0x44)
                        {//JIS X 0212 1990
                            return Encoding.GetEncoding(50220);
                        }
                        else if (i < len - 5 && c1 == 0x26 && c2 == 0x40 && c3 == 0x1b && bytes[i + 4] == 0x24 && bytes[i + 5] == 0x42)
                        {//JIS X 0208 1990
                            return Encoding.GetEncoding(50220);
                        }
                    }
                }
            }
            //SJIS or EUC
            int sjis = 0, euc = 0, utf8 = 0;
            for (i = 0; i < len - 1; i++)
            {
                c = bytes[i];
                byte c1 = bytes[i + 1];
                // A matching pair is consumed as one character, so the scan resumes after the
                // trail byte; e.g. 82 A0 82 A2 gives sjis = 4.
                if (((0x81 <= c && c <= 0x9f) || (0xe0 <= c && c <= 0xfc)) &&
                    ((0x40 <= c1 && c1 <= 0x7e) || (0x80 <= c1 && c1 <= 0xfc)))
                {//SJIS漢字
                    sjis += 2;
                    i++;
                }
            }
            for (i = 0; i < len - 1; i++)
            {
                c = bytes[i];
                byte c1 = bytes[i + 1];
                if (((0xa1 <= c && c <= 0xfe) && (0xa1 <= c1 && c1 <= 0xfe)) ||
                    (c == 0x8e && (0xa1 <= c1 && c1 <= 0xdf)))
                {//EUCカナ or 漢字
                    euc += 2;
                    i++;
                }
                else if (i < len - 2)
                {
                    byte c2 = bytes[i + 2];
                    if (c == 0x8f && (0xa1 <= c1 && c1 <= 0xfe) &&
                        (0xa1 <= c2 && c2 <= 0xfe))
                    {//EUC 補助漢字
                        euc += 3;
                        i += 2;
                    }
                }
            }
            for (i = 0; i < len - 1; i++)
            {
                c = bytes[i];
                byte c1 = bytes[i + 1];
                if ((0xc0 <= c && c <= 0xdf) && (0x80 <= c1 && c1 <= 0xbf))
                {//UTF-8の2バイト文字
                    utf8 += 2;
                    i++;
                }
                else if (i < len - 2)
                {
                    byte c2 = bytes[i + 2];
                    if ((0xe0 <= c && c <= 0xef) && (0x80 <= c1 && c1 <= 0xbf) &&
                        (0x80 <= c2 && c2 <= 0xbf))
                    {//UTF-8の3バイト文字
                        utf8 += 3;
                        i += 2;
                    }
                }
            }
            System.Diagnostics.Debug.WriteLine(string.Format("sjis = {0}, euc = {1}, utf8 = {2}", sjis, euc, utf8));
            // Each scan ran over the whole array on its own, so one byte run can score for several
            // encodings; any tie at the top, including all zero, falls through to null.
            if (euc > sjis && euc > utf8)
                return Encoding.GetEncoding(51932);
            else if (sjis > euc && sjis > utf8)
                return Encoding.GetEncoding(932);
            else if (utf8 > euc && utf8 > sjis)
                return Encoding.UTF8;

            return null;
        }
    }
    #endregion
}
