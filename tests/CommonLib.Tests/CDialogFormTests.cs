/*
 * Reads CDialogForm's CreateParams through reflection. It expects the CS_NOCLOSE class style,
 * which disables the close button, while ControlBox is false, and no such style once ControlBox is
 * true. The assembly attribute stops tests from running in parallel.
 */
using System.Reflection;
using System.Windows.Forms;
using CommonLib.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CommonLib.Tests
{
    public class CDialogFormTests
    {
        private const int CS_NOCLOSE = 0x200;

        private static int ClassStyle(Form form)
        {
            // CreateParams is protected, hence the non-public lookup.
            PropertyInfo property = typeof(Form).GetProperty("CreateParams", BindingFlags.Instance | BindingFlags.NonPublic);
            return ((CreateParams)property.GetValue(form)).ClassStyle;
        }

        [Fact]
        public void CloseButtonIsDisabledExactlyWhenControlBoxIsHidden()
        {
            using (CDialogForm form = new CDialogForm())
            {
                Assert.False(form.ControlBox);
                Assert.Equal(CS_NOCLOSE, ClassStyle(form) & CS_NOCLOSE);

                form.ControlBox = true;
                Assert.Equal(0, ClassStyle(form) & CS_NOCLOSE);
            }
        }
    }
}
