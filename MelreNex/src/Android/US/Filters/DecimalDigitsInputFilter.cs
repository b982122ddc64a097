using System;
using Android.Text;
using Java.Lang;

namespace MelreNex.Android.US.Filters
{
    /// <summary>
    ///     Restricts the value entered on the EditText to a maximum
    /// </summary>
    public class DecimalDigitsInputFilter : Java.Lang.Object, IInputFilter
    {
        /// <summary>
        /// Upper bound in whole units; a typed value may equal it but not exceed it.
        /// </summary>
        private readonly int _max;

        public DecimalDigitsInputFilter(int max)
        {
            _max = max;
        }

        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            try
            {
                var filteredSource = source.ToString();
                // Deletions arrive as an empty source, and returning empty lets them go through.
                if (string.IsNullOrEmpty(filteredSource)) //delete action
                {
                    return new Java.Lang.String(string.Empty);
                }

                //Check if adding this change will change
                var destStringBuilder = new StringBuilder(dest);
                // The candidate is the existing text with the edited range replaced by the typed
                // text. With max 100, "9" plus "5" gives 95 and is kept, while "9" plus "50" gives
                // 950 and is rejected.
                destStringBuilder.Replace(dstart, dend, filteredSource.Substring(start, end - start));
                var currentAmount = destStringBuilder.ToString();

                double convertedResult;
                //Check if parsing results in a double value
                if (double.TryParse(currentAmount, out convertedResult))
                {
                    //is the converted value smaller than the maximum inserted amount
                    if (convertedResult > _max)
                    {
                       return new Java.Lang.String(string.Empty);
                    }
                    // Under the InputFilter contract, null accepts the typed text as is.
                    return null; // keep original
                }
                
                // Text that does not parse as a double, such as a lone "-", is rejected.
                return new Java.Lang.String(string.Empty);

            }
            catch (System.Exception) //something crashed on our end, reject the change instead
            {
                //Ignore
            }

            return new Java.Lang.String(string.Empty);
        }
    }
}
