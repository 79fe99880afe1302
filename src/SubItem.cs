/*
 * Holds the data for one sub-item: the constructor copies each argument into the matching public
 * field, and theImage loads the sprite at imgPath from Resources on every call.
 */
using UnityEngine;

public class SubItem
{
	public SubItem(int id, string name, float price, int availability, bool priceInCoins, string imgPath, Color color, int increaseValue)
	{
		this.id = id;
		this.name = name;
		this.price = price;		
		this.availability = availability;	
		this.priceInCoins = priceInCoins;	
		this.imgPath = imgPath;	
		this.color = color;
		this.increaseValue = increaseValue;
	}

	public int id;
	public string name;
	public float price;
	public int availability;
    public string imgPath;
	public Color color;
	/// <summary>
	/// The one constructor assigns both of these fields, so these initial values are always
	/// replaced at construction.
	/// </summary>
	public int increaseValue = 0;
	public bool priceInCoins = true;
	//Getting the Image from the Subitems for displaying in scrolling items.
	public Sprite theImage()
	{		
		return Resources.Load<Sprite>(imgPath);
	}
}
