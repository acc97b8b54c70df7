using UnityEngine;
using UnityEngine.UI;

public class FontSize : MonoBehaviour
{
	public byte size; // в сколько раз будет шрифт меньше экрана
	public bool isHieght = true; //устанавливается по высоте, иначе по ширине
	Text about;
	void Start () {
		about = gameObject.GetComponent<Text>();
		if (about != null)
		{
			if (isHieght) about.fontSize = Screen.height / size;
			else about.fontSize = Screen.width / size;
		}
		about = null;
		Destroy (gameObject.GetComponent<FontSize> ());
	}

	~FontSize()
	{
		about = null;
	}
}
