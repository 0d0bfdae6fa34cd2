/*
 * Gives each page its typed Form by choosing, at construction, the entry of Forms whose Type text
 * equals the integer value of the page's FormType.
 */
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.ViewModels;
using ReactiveUI;
using ReactiveUI.XamForms;
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views
{
    public partial class ContentPageBase<TForm>
        : ContentPageBase where TForm : Form, ICanonicalForm
    {
        public ContentPageBase()
            : base()
        {
            // Form is null when nothing matches; a FormType whose integer value is 7 matches only
            // a form with Type "7".
            this.Form = this.Forms.FirstOrDefault<TForm>(f => f.Type == ((int)this.FormType).ToString());
        }
    }
}
