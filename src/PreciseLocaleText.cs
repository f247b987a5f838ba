/*
 * Fills the Text component on the same GameObject once, at Start, with five PreciseLocale values:
 * language ID, language, region, currency code and currency symbol.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreciseLocaleText : MonoBehaviour {
  /// <summary>
  /// Throws if the GameObject has no Text component.
  /// </summary>
  void Start () {
    this.GetComponent<Text> ().text = "" +
      string.Format ("LANGUAGE ID: {0} \n" +
      "LANGUAGE: {1} \n " +
      "REGION: {2} \n " +
      "CURRENCY CODE: {3} \n " +
      "CURRENCY SYMBOL: {4}",
      new object[]{
        PreciseLocale.GetLanguageID(),
        PreciseLocale.GetLanguage(),
        PreciseLocale.GetRegion(),
        PreciseLocale.GetCurrencyCode(),
        PreciseLocale.GetCurrencySymbol()
      }
    );
  }
}
