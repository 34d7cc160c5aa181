/*
 * Holds a trick's name, colour, count and score as plain data.
 */
using UnityEngine;

public class trick   
{
	public string name; 
	public string color = string.Empty;
	public int quantity;
	public int score;
	public int getTricknum() {
		return quantity;
	}
}
