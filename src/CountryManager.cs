using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The countries of the game; a country's id is its index. A new career has one.
/// </summary>
[System.Serializable]
public class CountryManager {
	public ArrayList countries = new ArrayList();

	public CountryManager() {
		countries.Add(new Country());
	}

	public Country getCountry(int countryId) {
		return (Country)countries[countryId];
	}
}
