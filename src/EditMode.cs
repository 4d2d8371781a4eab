namespace OC {
    //編集状態
    public class EditMode {
        public bool Mdf { get; set; }
        public bool rename { get; set; }
        public bool move { get; set; }
        public bool copy { get; set; }
        public bool add { get; set; }
        public bool update { get; set; }

        public EditMode() { }
        //複製
        public EditMode(EditMode m) {
            // Every flag must be copied here and also reset in clear(), or a new flag keeps stale
            // state.
            Mdf = m.Mdf; rename = m.rename; move = m.move; copy = m.copy; add = m.add; update = m.update;
        }
        //未編集に
        public void clear() { Mdf = rename = move = copy = add = update = false; }
    }
}
