namespace pelriTia.Portal.ViewModels
{
    public class RegistrationNewStudentView
    {
    }
}
