/*
 * Models one SMS recipient and builds the text key that identifies it. The constructors store the
 * given fields and compute Key at once; those taking a single prefixAndPhoneNumber string split
 * off its first three characters as Prefix. FromPhoneNumber parses a raw number into
 * NationalPrefix, Prefix and PhoneNumber but leaves Key unset. The property setters never
 * recompute Key, so after changing fields call GetContactKey(contact) to get a matching key.
 */
using System;
using System.Collections.Generic;


namespace SMSSenderApplication.Core
  {
  public class Contact
    {

    private string _Key;
    private string _Surname;
    private string _Name;
    private string _Sex;
    /// <summary>
    /// Left at DateTime.MinValue by every constructor except the nine-parameter one.
    /// </summary>
    private DateTime _BirthDate;
    private string _NationalPrefix;
    private string _Prefix;
    private string _PhoneNumber;
    private string _Email;
    private string _List;


    public Contact()
      {
      }

    public Contact(string nationalPrefix, string prefixAndPhoneNumber, string list)
      {
      _NationalPrefix = nationalPrefix;
      // Needs at least three characters or Substring throws; e.g. "1234567890" gives Prefix "123"
      // and PhoneNumber "4567890".
      _Prefix = prefixAndPhoneNumber.Substring(0, 3);
      _PhoneNumber = prefixAndPhoneNumber.Substring(3);
      _List = list;
      // Surname and name are passed as null, so the key has empty slots, e.g.
      // "K~~~+39~123~4567890~L1".
      _Key = GetContactKey(null, null, _NationalPrefix, _Prefix, _PhoneNumber, _List);
      }

    public Contact(string nationalPrefix, string prefix, string phoneNumber, string list)
      {
      _NationalPrefix = nationalPrefix;
      _Prefix = prefix;
      _PhoneNumber = phoneNumber;
      _List = list;
      _Key = GetContactKey(null, null, _NationalPrefix, _Prefix, _PhoneNumber, _List);
      }

    public Contact(string surName, string name, string nationalPrefix, string prefixAndPhoneNumber, string list)
      {
      _Surname = surName;
      _Name = name;
      _NationalPrefix = nationalPrefix;
      _Prefix = prefixAndPhoneNumber.Substring(0, 3);
      _PhoneNumber = prefixAndPhoneNumber.Substring(3);
      _List = list;
      _Key = GetContactKey(_Surname, _Name, _NationalPrefix, _Prefix, _PhoneNumber, _List);
      }

    public Contact(string surName, string name, string nationalPrefix, string prefix, string phoneNumber, string list)
      {
      _Surname = surName;
      _Name = name;
      _NationalPrefix = nationalPrefix;
      _Prefix = prefix;
      _PhoneNumber = phoneNumber;
      _List = list;
      _Key = GetContactKey(_Surname, _Name, _NationalPrefix, _Prefix, _PhoneNumber, _List);
      }

    public Contact(string surName, string name, string sex, DateTime birthDate, string nationalPrefix, string prefix, string phoneNumber, string eMail, string list)
      {
      _Surname = surName;
      _Name = name;
      _Sex = sex;
      _BirthDate = birthDate;
      _NationalPrefix = nationalPrefix;
      _Prefix = prefix;
      _PhoneNumber = phoneNumber;
      _Email = eMail;
      _List = list;
      _Key = GetContactKey(_Surname, _Name, _NationalPrefix, _Prefix, _PhoneNumber, _List);
      }


    public string Key
      {
      get { return _Key; }
      set { _Key = value; }
      }

    public string Surname
      {
      get { return _Surname; }
      set { _Surname = value; }
      }

    public string Name
      {
      get { return _Name; }
      set { _Name = value; }
      }

    public string Sex
      {
      get { return _Sex; }
      set { _Sex = value; }
      }

    public DateTime BirthDate
      {
      get { return _BirthDate; }
      set { _BirthDate = value; }
      }

    public string NationalPrefix
      {
      get { return _NationalPrefix; }
      set { _NationalPrefix = value; }
      }

    public string Prefix
      {
      get { return _Prefix; }
      set { _Prefix = value; }
      }

    public string PhoneNumber
      {
      get { return _PhoneNumber; }
      set { _PhoneNumber = value; }
      }

    public string Email
      {
      get { return _Email; }
      set { _Email = value; }
      }

    public string List
      {
      get { return _List; }
      set { _List = value; }
      }

    public static string GetContactKey(Contact contact)
      {
      return GetContactKey(contact.Surname, contact.Name, contact.NationalPrefix, contact.Prefix, contact.PhoneNumber, contact.List);
      }


    /// <summary>
    /// The key layout is positional: each field sits between "~" separators and null renders as
    /// empty, so two contacts match only when all six fields are equal as strings; Sex, BirthDate
    /// and Email are not part of it.
    /// </summary>
    public static string GetContactKey(string surName, string name, string nationalPrefix, string prefix, string phoneNumber, string list)
      {
      // CONTACT KEY ("K~{0}~{1}~{2}~{3}~{4}~{5}" is the unic sintax on all contacts




      return string.Format("K~{0}~{1}~{2}~{3}~{4}~{5}", surName, name, nationalPrefix, prefix, phoneNumber, list);
      }

    public static Contact FromPhoneNumber(string phoneNumber)
      {
      Contact c = new Contact();

      // phoneNumber must not be null, since Trim is called on it directly.
      phoneNumber = phoneNumber.Trim();


      if (string.IsNullOrEmpty(phoneNumber.Trim()))
        {
        return null;
        }


      bool plusNationalPrefix = phoneNumber.StartsWith("+");

      // Numbers in international form carry their own country code; all others get the configured
      // default.
      if (plusNationalPrefix || phoneNumber.StartsWith("00"))
        {
        // SPLIT NATIONAL PREFIX (TWO DIGIT AFTER PLUS SIGN)
        if (plusNationalPrefix)
          {
          c.NationalPrefix = phoneNumber.Substring(0, 3);
          phoneNumber = phoneNumber.Remove(0, 3);
          }
        else
          {
          // e.g. "0039..." gives NationalPrefix "+39" and drops the four leading characters.
          c.NationalPrefix = "+" + phoneNumber.Substring(2, 2);
          phoneNumber = phoneNumber.Remove(0, 4);
          }


        }
      else
        {

        c.NationalPrefix = ProjectClassParameters.Configuration.DefaultNationalPrefix;
        }


      // This runs after the national prefix has been removed, so a leading "+" does not cause
      // rejection.
      if (!Functions.IsNumeric(phoneNumber))
        {
        return null;
        }




      // A remainder shorter than three digits makes Substring throw, and the contact is rejected
      // with null; exactly three digits give an empty PhoneNumber.
      try
        {
        c.Prefix = phoneNumber.Substring(0, 3);
        c.PhoneNumber = phoneNumber.Substring(3);
        }
      catch
        {
        return null;
        }

      return c;

      }



    }
  }
