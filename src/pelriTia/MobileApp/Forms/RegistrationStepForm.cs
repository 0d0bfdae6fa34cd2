using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using pelriTia.Common.Helpers;
using pelriTia.MobileApp.Helpers;
using pelriTia.Portal.ViewModels;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// One step of the registration (a part of the family's or a new child's record): the
    /// fields that the portal returns for the part, edited on the page and saved back to it.
    /// The step Forms differ only in their part and title.
    /// </summary>
    public class RegistrationStepForm : ViewModelBase
    {
        #region Variable(s)

        readonly string _part;
        IList<RegistrationFieldView> _fields = new List<RegistrationFieldView>();

        #endregion Variable(s)

        #region Command(s)

        public ICommand SaveCommand { get; set; }

        #endregion Command(s)

        #region Public Properties

        public IList<RegistrationFieldView> Fields
        {
            get => _fields;
            set => this.RaiseAndSetIfChanged(ref _fields, value);
        }

        #endregion Public Properties

        #region Constructor(s)

        public RegistrationStepForm(string part, string title, IScreen hostscreen = null) : base(hostscreen)
        {
            _part = part;
            PageTitle = title;
            BackVisible = true;
            SaveCommand = new Command(async () => await SaveClicked());
            GetFields();
        }

        #endregion Constructor(s)

        #region Public Methods

        /// <summary>Loads the fields of this part of the record from the portal.</summary>
        public async void GetFields()
        {
            try
            {
                Fields = await ApiHelper.GetObject<List<RegistrationFieldView>>(string.Format(TextResource.RegistrationPartApiUrl,
                    AppSettings.Current.UserRefId, _part), false, true, true, ApiHelper.CacheTypeParam.CachingDisabled)
                    ?? new List<RegistrationFieldView>();
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Public Methods

        #region Command / Button Clicked(s)

        /// <summary>
        /// Posts the fields as typed and shows the portal's message; a required field left empty
        /// is refused with no request.
        /// </summary>
        async System.Threading.Tasks.Task SaveClicked()
        {
            var missing = Fields.FirstOrDefault(f => f.IsRequired && string.IsNullOrWhiteSpace(f.Value));
            if (missing != null)
            {
                await HelperMethods.ShowAlert(PageTitle, string.Format(TextResource.RegistrationFieldRequiredMessage, missing.Caption));
                return;
            }
            try
            {
                var url = string.Format(TextResource.SaveRegistrationPartApiUrl, AppSettings.Current.UserRefId, _part)
                    + string.Concat(Fields.Select(f => "&" + Uri.EscapeDataString(f.Name) + "=" + Uri.EscapeDataString(f.Value?.Trim() ?? string.Empty)));
                var result = await ApiHelper.PostRequest<OperationDetails>(url, AppSettings.Current.ApiUrl);
                await HelperMethods.ShowAlert(PageTitle, result.Message);
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Command / Button Clicked(s)
    }
}
