/*
 * Exam page whose back-button override hands the press to the bound view model's menu-back
 * handling instead of default navigation.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using pelriTia.MobileApp.CustomRenderers;
using pelriTia.MobileApp.Forms;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExamPage : ContentPageBase<ExamForm>

    {

        SwipeGestureListview listView;
        ExamPage exam;

        protected override bool OnBackButtonPressed()
        {
            // The as-cast yields null when the binding context is not a ViewModelBase, so that
            // case skips the handler.
            ViewModelBase model = base.BindingContext as ViewModelBase;
            if (model != null)
            {
                model.HandleMenuSelectionOnBack();
            }
            // Returning true marks the press handled, so the page is not popped even without a
            // view model.
            return true;
        }
    }
}
