namespace pelriTia.Common.Helpers
{
    /// <summary>
    /// The portal's answer to an operation: whether it succeeded and its message.
    /// </summary>
    public class OperationDetails
    {
        public bool Success { get; set; }
        public string Message { get; set; }
    }
}
