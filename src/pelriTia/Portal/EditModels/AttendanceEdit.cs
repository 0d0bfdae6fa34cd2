/*
 * An attendance edit type that carries no data.
 */
namespace pelriTia.Portal.EditModels
{
    public class AttendanceEdit
    {
    }
}
