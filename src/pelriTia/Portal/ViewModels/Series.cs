/*
 * Declares an empty Series type that has no members.
 */
namespace pelriTia.Portal.ViewModels
{
    public class Series
    {
    }
}
