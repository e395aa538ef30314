// Stand-in for the 2D sprite toolkit: the exSpriteFont text component and its (unused) ex2D
// namespace.
using UnityEngine;

public class exSpriteFont : MonoBehaviour
{
	public string text = "";
}

namespace ex2D
{
}
