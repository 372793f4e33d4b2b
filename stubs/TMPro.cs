// Stand-in of TextMeshPro: text components that hold the text that SetText gives.
namespace TMPro
{
	public class TMP_Text : UnityEngine.MonoBehaviour
	{
		public string text = "";

		public void SetText(string value) => text = value;
	}

	public class TextMeshPro : TMP_Text
	{
	}

	public class TextMeshProUGUI : TMP_Text
	{
	}
}
