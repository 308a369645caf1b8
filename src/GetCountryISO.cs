/*
 * On Awake, reads two two-letter region codes: one from the current region and one from the
 * current culture's name. "empty" is used when a name is not a valid region or resolves to the
 * invariant region.
 */
using System;
using System.Globalization;
using UnityEngine;

public class GetCountryISO : MonoBehaviour
{
    const string EmptyCode = "empty";
    const string InvariantRegion = "IV";

    public string CountryISOCode { get; private set; }
    public string CountryISOCodeByLocale { get; private set; }

    private void Awake()
    {
        CountryISOCode = findISOCode(RegionInfo.CurrentRegion.Name);
        CountryISOCodeByLocale = findISOCode(CultureInfo.CurrentCulture.Name);
    }

    private static string findISOCode(string name)
    {
        try
        {
            string code = new RegionInfo(name).TwoLetterISORegionName;
            return code == InvariantRegion ? EmptyCode : code;
        }
        catch (ArgumentException)
        {
            return EmptyCode;
        }
    }
}
