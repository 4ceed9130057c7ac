using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DordaVik.Business;
using DordaVik.Forms;
using DordaVik.Helper;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DordaVik.Tests
{
    [Collection("HostServer")]
    public class ScreensTests
    {
        public ScreensTests(HostServerFixture fx)
        {
            fx.Use();
        }

        private static T Find<T>(Control f, string name) where T : Control
        {
            return (T)f.Controls.Find(name, true)[0];
        }

        [Fact]
        public void NamedScreensAnswerOkAndCancel()
        {
            foreach (Func<Form> open in new Func<Form>[] { () => new HandleException(), () => new ToRecordChoose(),
                () => new DualChannelRecordForm(), () => new MedInsuQuery(), () => new ToPutOnRecordForm() })
            {
                foreach (DialogResult r in new[] { DialogResult.OK, DialogResult.Cancel })
                {
                    Screens.Close<Form>(r);
                    Assert.Equal(r, open().ShowDialog());
                }
            }
            bool opened = false;
            Screens.When<ToPutOnRecordForm>(f => { opened = true; f.Close(); });
            new STA().ToPutOnRecord();
            Assert.True(opened);
        }
    }
}
