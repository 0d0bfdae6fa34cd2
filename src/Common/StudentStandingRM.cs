/*
 * Data holder for a student's standing: its id, code, name, display color and attached holds.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views.Common;
public class StudentStandingRM
{
    public string StandingId { get; set; }
    public string StandingCode { get; set; }
    public string StandingName { get; set; }
    public Color StandingColor { get; set; }
    public List<StudentHold> Holds { get; set; }
}
