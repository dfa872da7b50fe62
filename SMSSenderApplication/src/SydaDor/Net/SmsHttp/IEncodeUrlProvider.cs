namespace SydaDor.Net.SmsHttp {

  /// <summary>
  /// Provare di encoding per gli url
  /// </summary>
  public interface IEncodeUrlProvider {
    /// <summary>
    /// Effettua l'encode di una stringa
    /// </summary>
    /// <param name="value">La stringa</param>
    /// <returns>La stringa con l'encoding</returns>
    string Encode(string value);
  }
}
