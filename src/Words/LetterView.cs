/*
 * Drives one tappable letter tile: it holds its Letter model, places itself at the model's X and
 * Y, and uses ZestKit tweens to move between its board spot and a small slot in the answer row.
 * The button's interactable flag marks a tile as still on the board, which CanBeClicked and the
 * letter hint rely on.
 */
using Core;
using Prime31.ZestKit;
using UnityEngine;
using UnityEngine.UI;

namespace Words
{
    public class LetterView : MonoBehaviour, ILetter
    {
        [SerializeField] public Letter Letter;

        private RectTransform rectTransform;
        private Button button;
        private GameManager gameManager;

        /// <summary>
        /// Later assignments are ignored, so a pooled tile reused for many words keeps exactly one
        /// click listener.
        /// </summary>
        public GameManager GameManager
        {
            get => gameManager;
            set
            {
                if (gameManager != null)
                {
                    return;
                }

                gameManager = value;
                GetComponent<Button>().onClick.AddListener(() => gameManager.ClickLetter(this));
            }
        }

        private void Awake()
        {
            rectTransform = GetComponent<RectTransform>();
            button = GetComponent<Button>();
        }

        public void ShowLetter()
        {
            rectTransform.anchoredPosition = new Vector2(Letter.X, Letter.Y);
            // Pops to 1.1 over 0.5 s, then settles to 1 over 0.1 s, starting from whatever scale
            // the tile has, such as zero after RemoveLetter.
            rectTransform.ZKlocalScaleTo(new Vector3(1.1f, 1.1f, 1.1f), .5f)
                .setEaseType(EaseType.Linear)
                .setNextTween(rectTransform.ZKlocalScaleTo(Vector3.one, .1f).setEaseType(EaseType.Linear))
                .start();
            button.interactable = true;
        }

        /// <summary>
        /// For CurrentWord "HOUSE" and PlayerWord "HO" this compares against "U"; PlayerWord must
        /// be shorter than CurrentWord.
        /// </summary>
        public bool CanBeClicked(Game game)
        {
            return Letter.Value == game.CurrentWord[game.PlayerWord.Length] && button.IsInteractable();
        }

        public void ClickLetter(Vector2 position)
        {
            // Scale and move run together over 0.3 s; the disabled button keeps a placed tile from
            // being tapped again until ReturnLetterBack.
            var tweenParty = new TweenParty(1);
            var scaleTween = rectTransform.ZKlocalScaleTo(GameManager.GameSettings.SmallSize, .3f);
            var moveTween = rectTransform.ZKanchoredPositionTo(position, .3f);

            tweenParty.addTween(scaleTween);
            tweenParty.addTween(moveTween);

            tweenParty.setEaseType(EaseType.SineInOut).start();

            button.interactable = false;
        }

        public void ReturnLetterBack()
        {
            var tweenParty = new TweenParty(1);
            var scaleTween = rectTransform.ZKlocalScaleTo(Vector3.one, .3f);
            var moveTween = rectTransform.ZKanchoredPositionTo(new Vector2(Letter.X, Letter.Y), .3f);

            tweenParty.addTween(scaleTween);
            tweenParty.addTween(moveTween);

            tweenParty.setEaseType(EaseType.SineInOut).start();

            button.interactable = true;
        }

        public void RemoveLetter()
        {
            var tween = rectTransform.ZKlocalScaleTo(Vector3.zero, .5f);

            tween.start();
        }

        /// <summary>
        /// Leaves the button as it is; ShowLetter enables it.
        /// </summary>
        public void SetLetter(Letter letter, Vector3 size)
        {
            Letter = letter;

            GetComponentInChildren<Text>().text = letter.Value.ToString();

            rectTransform.anchoredPosition = new Vector2(letter.X, letter.Y);
            rectTransform.sizeDelta = new Vector2(size.x, size.y);
        }
    }
}
