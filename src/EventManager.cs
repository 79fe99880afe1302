using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Opens the screens that the events of a career bring.
/// </summary>
public class EventManager {

	/// <summary>
	/// The man-of-the-match award screen, which pays the award and then moves the week on.
	/// </summary>
	public void showMOMEvent() {
		Application.LoadLevel("MOM");
	}
}
