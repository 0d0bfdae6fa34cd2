namespace pelriTia.Portal.ViewModels
{
    public class RegistrationExistingStudentView
    {
    }
}
