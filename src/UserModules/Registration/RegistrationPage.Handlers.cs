using System;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using AutoMapper;
using pelriTia.Common.Helpers;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules.OnlinePayment;
using pelriTia.MobileApp.Helpers;
using pelriTia.MobileApp.Views.PopUpViews;
using pelriTia.Portal.ViewModels;
using Plugin.Media;
using Rg.Plugins.Popup.Services;

namespace pelriTia.MobileApp.Views.UserModules.Registration;

/// <summary>
/// The handlers that the page's constructor sets its Form's commands to: the lists, a child's
/// choices, payment, receipt, message and photo.
/// </summary>
public partial class RegistrationPage
{
    #region Handlers

    void SendMessageClick(object item)
    {
        var form = RegistrationPageViewModel;
        form.HostScreen.Router.Navigate.Execute(new SendMessageForm(new CommunicationForm(form.HostScreen), form.HostScreen)).Subscribe();
    }

    /// <summary>Opens the receipt of the child's paid registration.</summary>
    async void ViewReceiptClick(object item)
    {
        if (!(item is BindableRegistrationExistingStudentView student) || string.IsNullOrEmpty(student.ReceiptNumber))
            return;
        try
        {
            var receipt = await ApiHelper.GetObject<ReceiptDetailView>(string.Format(TextResource.TaxReceiptApiUrl,
                Uri.EscapeDataString(student.ReceiptNumber)), false, true, true, ApiHelper.CacheTypeParam.CachingDisabled);
            RegistrationPageViewModel.HostScreen.Router.Navigate.Execute(new TaxReceiptForm { SelectedPaymentHistory = Mapper.Map<BindableReceiptDetailView>(receipt) }).Subscribe();
        }
        catch (Exception ex)
        {
            await HelperMethods.DisplayException(ex, RegistrationPageViewModel.PageTitle);
        }
    }

    /// <summary>
    /// The registration fees are paid on the online payment page; a card's Pay Now first selects
    /// the card's child, as a notification selects its own.
    /// </summary>
    void PayNowClick(bool isCurrentYear = true, object item = null)
    {
        if (item is BindableRegistrationExistingStudentView student)
            AppSettings.Current.SelectedStudent = AppSettings.Current.StudentList.FirstOrDefault(s => s.ItemId == student.StudentId) ?? AppSettings.Current.SelectedStudent;
        RegistrationPageViewModel.HostScreen.Router.Navigate.Execute(new OnlinePaymentForm()).Subscribe();
    }

    /// <summary>Shows the next-year registrations, with the school's instructions first when it gives any.</summary>
    async void NextYearShowListClick()
    {
        RegistrationPageViewModel.ShowNewList(true);
        if (!string.IsNullOrEmpty(RegistrationPageViewModel.RegistrationInstructions))
            await PopupNavigation.Instance.PushAsync(new RegistrationInstructionPopup { BindingContext = RegistrationPageViewModel });
    }

    void NewShowListClick()
    {
        RegistrationPageViewModel.ShowNewList(false);
    }

    void ExpandCollapseButtonClick(object item, bool isNew = true)
    {
        if (item is BindableRegistrationExistingStudentView student)
            student.DetailsVisibility = !student.DetailsVisibility;
    }

    /// <summary>Sends the picture picked for the child.</summary>
    async void UpdatePhotoClick(object item)
    {
        if (!(item is BindableRegistrationExistingStudentView student))
            return;
        var file = await CrossMedia.Current.PickPhotoAsync();
        if (file != null)
            await PostChoice(string.Format(TextResource.UpdateStudentPhotoApiUrl, student.StudentId, Uri.EscapeDataString(Path.GetFileName(file.Path))));
    }

    /// <summary>A yes or no answers the same choice as the check box.</summary>
    void YesNoButtonClick(object item, bool IsReregistration = false)
    {
        CheckboxClick(item, IsReregistration);
    }

    /// <summary>
    /// Turns the child's re-registration (or transport) choice over and posts it; a paid
    /// registration's choices can no longer change.
    /// </summary>
    async void CheckboxClick(object item, bool IsReregistration = false)
    {
        if (!(item is BindableRegistrationExistingStudentView student) || student.IsPaid)
            return;
        var choice = IsReregistration ? "ReRegistration" : "Transportation";
        var selected = IsReregistration ? !student.IsReRegistered : !student.IsTransportationSelected;
        await PostChoice(string.Format(TextResource.SaveRegistrationChoiceApiUrl, student.StudentId, choice, selected.ToString().ToLowerInvariant()));
    }

    async void RevokeConsentCheckboxClick()
    {
        await PostChoice(string.Format(TextResource.RevokeRegistrationConsentApiUrl, AppSettings.Current.UserRefId));
    }

    /// <summary>Shows the terms of the school's events; Accept signs the consent.</summary>
    async void SubscribeToAllegroEventsClick(object item)
    {
        RegistrationPageViewModel.TermsConditionMessage = RegistrationPageViewModel.RegistrationInstructions;
        RegistrationPageViewModel.IsChangeButtonVisible = true;
        RegistrationPageViewModel.AcceptCommand = RegistrationPageViewModel.SubscribeToAllegroEventsSignedConsentCommand;
        await PopupNavigation.Instance.PushAsync(new TermsAndConditionsPopupPage { BindingContext = RegistrationPageViewModel });
    }

    async Task SubscribeToAllegroEventsSignedConsentClick()
    {
        await PopupNavigation.Instance.PopAsync();
        await PostChoice(string.Format(TextResource.SubscribeToEventsApiUrl, AppSettings.Current.UserRefId));
    }

    /// <summary>Posts a choice, shows the portal's answer, and loads the registration again.</summary>
    async Task PostChoice(string url)
    {
        try
        {
            var result = await ApiHelper.PostRequest<OperationDetails>(url, AppSettings.Current.ApiUrl);
            await HelperMethods.ShowAlert(RegistrationPageViewModel.PageTitle, result.Message);
            if (result.Success)
                RegistrationPageViewModel.GetRegistration();
        }
        catch (Exception ex)
        {
            await HelperMethods.DisplayException(ex, RegistrationPageViewModel.PageTitle);
        }
    }

    #endregion Handlers
}
