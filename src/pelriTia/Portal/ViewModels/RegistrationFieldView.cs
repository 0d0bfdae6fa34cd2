namespace pelriTia.Portal.ViewModels
{
    /// <summary>
    /// One field of a part of the family's or a child's registration record, as the portal
    /// returns it: its name, caption, value and whether it must be filled in.
    /// </summary>
    public class RegistrationFieldView
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public string Value { get; set; }
        public bool IsRequired { get; set; }
    }
}
