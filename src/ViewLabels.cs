/*
 * Holds inspector-filled references to UI objects, textures, labels, sprites and buttons, plus an
 * id, and has no logic of its own.
 */
using UnityEngine;

public class ViewLabels : MonoBehaviour 
{
	public GameObject[] objs;
	public UITexture[] Textures;
	public UILabel[] labels;
	public UISprite[] sprites;
	public int id;
	public UIButton[] buttons;
}
