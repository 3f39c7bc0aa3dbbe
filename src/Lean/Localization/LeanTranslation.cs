/*
 * Serializable entry pairing a language with its text and a Unity object.
 */
namespace Lean.Localization
{
	[System.Serializable]
	public class LeanTranslation
	{
		public string Language;

		public string Text;

		public UnityEngine.Object Object;
	}
}
