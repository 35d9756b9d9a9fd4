/*
 * Checks that the main window keeps its settings over a restart: change three controls from their
 * defaults, close, then open a new MainForm and read them back.
 */
using Xunit;

namespace Gpx2Crs.Tests
{
    public class StartTests
    {
        [Fact]
        public void SettingsChangedInTheWindowAreShownAgainAfterARestart()
        {
            MainForm form = TestSupport.StartForm();
            Assert.Equal(15m, decimal.Round(form.numericSpeed.Value, 6));
            form.numericSpeed.Value = 20;
            form.checkCreateSummits.Checked = true;
            form.textBoxGpxIn.Text = "/tmp/in.gpx";
            form.Close();

            // A fresh instance, so the asserts cannot read the closed form's own controls.
            Program.MainFrm = new MainForm();
            Program.MainFrm.Show();
            Assert.Equal(20m, decimal.Round(Program.MainFrm.numericSpeed.Value, 6));
            Assert.True(Program.MainFrm.checkCreateSummits.Checked);
            Assert.Equal("/tmp/in.gpx", Program.MainFrm.textBoxGpxIn.Text);
            Program.MainFrm.Close();
        }
    }
}
