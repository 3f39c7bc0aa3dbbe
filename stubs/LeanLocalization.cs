// Stand-in for the localization package (Lean.Localization) beside the two of its files in src/:
// phrases with a translation per language, the current language, and behaviours that receive the
// current language's translation of their phrase when enabled and when the language changes.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Lean.Localization
{
    public static class LeanLocalization
    {
        static readonly Dictionary<(string, string), LeanTranslation> translations =
            new Dictionary<(string, string), LeanTranslation>();
        static readonly List<LeanLocalizedBehaviour> enabledBehaviours = new List<LeanLocalizedBehaviour>();
        static string currentLanguage;

        public static List<string> CurrentLanguages { get; } = new List<string>();
        public static List<string> CurrentPhrases { get; } = new List<string>();

        public static string CurrentLanguage
        {
            get => currentLanguage;
            set
            {
                currentLanguage = value;
                foreach (var behaviour in enabledBehaviours.ToArray()) behaviour.UpdateLocalization();
            }
        }

        /// <summary>Adds (or replaces) a phrase's translation for a language.</summary>
        public static void AddTranslation(string phraseName, string language, string text, Object obj = null)
        {
            if (!CurrentLanguages.Contains(language)) CurrentLanguages.Add(language);
            if (!CurrentPhrases.Contains(phraseName)) CurrentPhrases.Add(phraseName);
            translations[(phraseName, language)] =
                new LeanTranslation { Language = language, Text = text, Object = obj };
        }

        internal static LeanTranslation GetTranslation(string phraseName) =>
            phraseName != null && translations.TryGetValue((phraseName, currentLanguage), out var t) ? t : null;

        internal static void Register(LeanLocalizedBehaviour behaviour, bool enabled)
        {
            enabledBehaviours.Remove(behaviour);
            if (enabled) enabledBehaviours.Add(behaviour);
        }
    }

    public abstract class LeanLocalizedBehaviour : MonoBehaviour
    {
        [LeanPhraseName] [SerializeField] private string phraseName;

        public string PhraseName
        {
            get => phraseName;
            set
            {
                phraseName = value;
                if (gameObject.activeInHierarchy) UpdateLocalization();
            }
        }

        public abstract void UpdateTranslation(LeanTranslation translation);

        public void UpdateLocalization() => UpdateTranslation(LeanLocalization.GetTranslation(phraseName));

        protected virtual void OnEnable()
        {
            LeanLocalization.Register(this, true);
            UpdateLocalization();
        }

        protected virtual void OnDisable() => LeanLocalization.Register(this, false);
    }

    public class LeanLocalizedImage : LeanLocalizedBehaviour
    {
        public override void UpdateTranslation(LeanTranslation translation)
        {
            if (translation?.Object is Sprite sprite) GetComponent<Image>().sprite = sprite;
        }
    }
}
