/*
 * PropertyAttribute subclass with no members; it only marks fields.
 */
using UnityEngine;

namespace Lean.Localization
{
	public class LeanPhraseNameAttribute : PropertyAttribute
	{
	}
}
