namespace pelriTia.Common.Helpers
{
    public static class StringExtensions
    {
        /// <summary>The number the text holds, or 0 when it holds none.</summary>
        public static int ToInteger(this string value)
        {
            int.TryParse(value, out var number);
            return number;
        }
    }
}
