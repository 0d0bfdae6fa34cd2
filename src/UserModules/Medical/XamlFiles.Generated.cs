/*
 * Declares the medical search page as a partial ContentPage linked to its XAML file, whose
 * constructor builds the layout.
 */
namespace pelriTia.MobileApp.Views.UserModules.Medical
{
  [global::Microsoft.Maui.Controls.Xaml.XamlFilePathAttribute("Views/UserModules/Medical/MedicalSearchPage.xaml")]
  public partial class MedicalSearchPage : global::Microsoft.Maui.Controls.ContentPage
  {
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
    global::Microsoft.Maui.Controls.ContentPage conductSearchPage;

    public MedicalSearchPage()
    {
      // Loads the XAML layout, so code using named elements must come after this call.
      InitializeComponent();
    }
  }
}
