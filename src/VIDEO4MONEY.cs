/// <summary>
/// Unity component with a private UI Text field and an empty, overridable Main method.
/// </summary>
[System.Serializable]
public class VIDEO4MONEY : UnityEngine.MonoBehaviour
{
	private UnityEngine.UI.Text displayText;
	public virtual void Main() {
	}
}
