/*
 * Checks that the form lists every GoogleLanguage entry by name, with its code as value.
 */
using Easy_Audio_to_Text_Converter.Model;
using Xunit;

namespace Easy_Audio_to_Text_Converter.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void LanguagesAreListedByNameWithCodeAsValue()
        {
            using (MainWindow window = new MainWindow())
            {
                // Showing the window creates its handle, so the bound items and first selection
                // exist.
                window.Show();
                Assert.Equal(GoogleLanguage.GetAll.Count, window.comboBoxLanguage.Items.Count);
                Assert.Equal("Afrikaans (South Africa)", window.comboBoxLanguage.Text);
                Assert.Equal("af-ZA", window.comboBoxLanguage.SelectedValue);
            }
        }
    }
}
