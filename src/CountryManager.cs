using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CountryManager {
	public ArrayList countries;
	public Country getCountry(int countryId) {
		throw new System.NotImplementedException ();
	}
}
