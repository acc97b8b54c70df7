using UnityEngine;
using UnityEngine.UI;

public class FontSize : MonoBehaviour
{
	public byte size; // в сколько раз будет шрифт меньше экрана
	public bool isHieght = true; //устанавливается по высоте, иначе по ширине
	Text text;
	void Start () {
		text = gameObject.GetComponent<Text>();
		if (text != null)
		{
			// For example, a height of 1080 with size 20 gives 54.
			if (isHieght) text.fontSize = Screen.height / size;
			else text.fontSize = Screen.width / size;
		}
		text = null;
		// It sizes once, then removes itself, so later screen changes are ignored.
		Destroy (gameObject.GetComponent<FontSize> ());
	}

	~FontSize()
	{
		text = null;
	}
}
