/*
 * Holds per-country credit balances and answers two yes/no questions over them: whether any
 * balance is used up, and whether any is at or below the configured warning limit. ToString lists
 * the balances for display.
 */
using System.Collections.Generic;


namespace SMSSenderApplication.Core.Classes
  {

  public class CountryCreditsCollection : List<CountryCredits>
    {

    public bool CheckZeroCredits()
      {
      bool zeroCredits = false;
      foreach (CountryCredits credits in this)
        {
        // Entries whose Credits is null are skipped, and the first balance of 0 or less ends the
        // scan.
        if (credits.Credits <= 0 && credits.Credits != null)
          {
          zeroCredits = true; break;
          }
        }

      return zeroCredits;
      }

    public bool CheckLowCredits()
      {
      bool lowCredits = false;
      foreach (CountryCredits credits in this)
        {
        if (credits.Credits <= ProjectClassParameters.Configuration.CreditCheckLimit && credits.Credits != null)
          {
          lowCredits = true; break;
          }
        }

      return lowCredits;
      }

    public override string ToString()
      {
      string s = null;
      foreach (CountryCredits credits in this)
        {
        // Each entry gets a leading newline, so an empty collection returns null.
        s += string.Format("{0}{1} = {2}", System.Environment.NewLine, credits.CountryCode, credits.Credits);
        }

      return s;

      }


    }
  }
