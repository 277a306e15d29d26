// Stand-in for NGUI's UILabel: holds its text and colour; nothing is drawn. Not the package.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
}
