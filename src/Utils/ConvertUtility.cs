namespace Utils
{
    public class ConvertUtility
    {
        /// <summary>
        /// The number the value holds, or 0 for null or anything that is not a number.
        /// </summary>
        public static int ToInt32(object value)
        {
            int result;
            return value != null && int.TryParse(value.ToString(), out result) ? result : 0;
        }
    }
}
