/*
 * Holds a country code paired with an optional credit count, as a plain mutable data object.
 */
namespace SMSSenderApplication.Core
{
    public class CountryCredits
    {
        private string _CountryCode;
        /// <summary>
        /// Null until set, so a default-constructed instance can be told apart from one given zero
        /// credits.
        /// </summary>
        private int? _Credits = null;

        public CountryCredits()
        {
        }

        public CountryCredits(string countryCode, int credits)
        {
            _CountryCode = countryCode;
            _Credits = credits;
        }

        public string CountryCode
        {
            get
            {
                return _CountryCode;
            }
            set
            {
                _CountryCode = value;
            }
        }

        public int? Credits
        {
            get
            {
                return _Credits;
            }
            set
            {
                _Credits = value;
            }
        }
    }
}
