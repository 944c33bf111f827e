/*
 * Submits a support form whose product has no ManuFacturer, then checks that an "Error" message
 * box appears and that IsWorking is back to false. A timer ticking every 200 ms inside the box's
 * modal loop reads the first open form's caption and closes it, so Execute can return.
 */
using System.Linq;
using System.Windows.Forms;
using MireVo.ViewModel;
using Xunit;

namespace MireVo.Tests
{
    public class SupportMailSubmitTests
    {
        [Fact]
        public void Submit_WithoutAManufacturerShowsAnErrorAndIsNoLongerBusy()
        {
            var customer = new CustomerVm { Name = "Ann", SurName = "Smith", MailAddress = "ann.smith@example.com" };
            var product = new ProductVm { Subject = "Report fails", Product = "DesignXpert", ModuleArea = "Reports - Custom", Severity = "Sev3-Moderate", Description = "Stops at 50%." };
            var vm = new MainWindowVm(customer, product);
            string caption = null;
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // The first open form is taken as the message box, so no other form may be open
                // during the test.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault();
                if (box == null) return;
                // Stops after the first box, so only one box is ever closed.
                timer.Stop();
                caption = box.Text;
                box.Close();
            };
            timer.Start();

            vm.SubmitCommand.Execute(null);
            timer.Stop();

            Assert.Equal("Error", caption);
            Assert.False(vm.IsWorking);
        }
    }
}
