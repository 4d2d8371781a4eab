using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace OC.Tests {
    //起動、作業の保存、オプション
    public class StartTests {
        [Fact]
        public void StartOpensMainWindowWithFolderFromCommandLine() {
            U.Cfg();
            string d = U.Tmp();
            U.Url(d, "a", "http://127.0.0.1:1/a");
            using (var f = new MainFrm(new[] { d })) {
                f.Show();
                Assert.Equal("おきにクリーン 2", f.Text);
                Assert.Single(f.oEdt.Nodes);
                Assert.Equal(1, f.oEdt.Count);
            }
        }
    }
}
