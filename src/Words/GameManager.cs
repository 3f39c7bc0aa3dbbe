/*
 * Runs one round of the word game: StartGame picks the word list for the current level, passes it
 * through Randomize into a new Game, loads hint counts from PlayerPrefs and starts the timer. Each
 * word is shown by scattering pooled LetterView tiles at random spots that don't overlap. Taps go
 * to ClickLetter, which moves the tile into the answer row and, once ChooseLetter returns true,
 * runs NextWord or WrongWord. Hints and store panels pause the timer, and rewards are queued by
 * AddTimerHint and AddLetterHint and applied in Update. StartGame must run before any tap, hint or
 * word display, since they all use the Game it builds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Core;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Words
{
    public class GameManager : MonoBehaviour
    {
        /// <summary>
        /// Shared tuning asset; LetterView also reads its SmallSize through this field.
        /// </summary>
        public GameSettings GameSettings;
        /// <summary>
        /// Chosen by SetWordsAsset at StartGame; later changes to the per-level fields below don't
        /// reach a game already running.
        /// </summary>
        [HideInInspector] public WordsAsset WordsAsset;
        
        /// <summary>
        /// One list per level, matched to LevelIndex in GetWordsAsset; the LocalizedWords
        /// components replace them through GetComponent, so they sit on this GameObject.
        /// </summary>
        public WordsAsset WordsAssetRandom;
        public WordsAsset WordsAssetCities;
        public WordsAsset WordsAssetAnimals;
        public WordsAsset WordsAssetSpace;
        public WordsAsset WordsAssetNature;
        public WordsAsset WordsAssetFood;
        public WordsAsset WordsAssetClothes;
        public WordsAsset WordsAssetPets;
        public WordsAsset WordsAssetEmotions;
        public WordsAsset WordsAssetPos;

        public Transform LetterParent;

        public Timer Timer;
        
        public HintStoreManager HintStoreManager;
        public GameEndCanvas GameOverCanvas;
        public GameEndCanvas GameWinCanvas;

        /// <summary>
        /// Overlapping random tries allowed for one letter before GenerateNonOverlappingRect
        /// reports failure.
        /// </summary>
        private const int CounterLimit = 100;

        [SerializeField] private Game game;

        public Text TimerHintsText;
        public Text LetterHintsText;

        /// <summary>
        /// Mirror the PlayerPrefs keys of the same names; each change is written back at once.
        /// </summary>
        public int TimerHintsCount;
        public int LetterHintsCount;

        /// <summary>
        /// Panels opened when a hint is asked for with none left, and closed by Update once a
        /// reward lands.
        /// </summary>
        public GameObject TimeHintStore;
        public GameObject LetterHintStore;

        /// <summary>
        /// Set once StartGame has read the stored hint counts; until then there is nothing to save.
        /// </summary>
        private bool hintsLoaded;

        /// <summary>
        /// Pending rewards queued by AddTimerHint and AddLetterHint and applied on the next Update;
        /// a second call before then replaces the amount instead of adding to it.
        /// </summary>
        private bool shouldGiveTime;
        private bool shouldGiveLetter;

        private int timeAmountToGive;
        private int letterAmountToGive;
        /// <summary>
        /// Tiles of the current word in word order; their count is also the next free index into
        /// LettersPool.
        /// </summary>
        private readonly List<LetterView> letters = new List<LetterView>();
        /// <summary>
        /// Tiles in tap order, so UndoClickLetter returns the most recent one.
        /// </summary>
        private readonly Stack<LetterView> clickedLetters = new Stack<LetterView>();

        /// <summary>
        /// Tiles reused for every word; it needs at least as many entries as the longest word.
        /// </summary>
        public List<LetterView> LettersPool = new List<LetterView>();

        private LevelManager levelManager;
        /// <summary>
        /// True from StartGame until GameOver; gates taps, undo, letter hints and the WrongWord
        /// coroutine.
        /// </summary>
        private bool isGameActive;
        /// <summary>
        /// Pause in seconds between hiding tiles and the next step.
        /// </summary>
        private float minDelay = .5f;
        /// <summary>
        /// Set by the letter hint but never read.
        /// </summary>
        private float lastTimeClicked;

        private void Awake()
        {
            // Found once here; GetLevelIndex goes through LevelManager.Instance instead.
            levelManager = FindObjectOfType<LevelManager>();
        }

        public void StartGame()
        {
            ResetState();
            SetWordsAsset();
            var list = GetWordsList();

            var randomWordsList = GetRandomizedList(list);

            game = new Game(GameSettings.BoardWidth, GameSettings.BoardHeight, randomWordsList,
                GameSettings.InitialPlayerWordPosition, GameSettings.LetterViewSize, GameSettings.SmallSize);
            ShowNewWord();

            Timer.StartTimer();
            
            // -1 means the key was never written, so the default is stored; a stored 0 stays 0.
            TimerHintsCount = PlayerPrefs.GetInt("TimerHintsCount", -1);

            if (TimerHintsCount == -1)
            {
                TimerHintsCount = GameSettings.DefaultHintsAmount;
                PlayerPrefs.SetInt("TimerHintsCount",TimerHintsCount);
            }
            
            TimerHintsText.text = TimerHintsCount.ToString();
            
            LetterHintsCount = PlayerPrefs.GetInt("LetterHintsCount", -1);

            if (LetterHintsCount == -1)
            {
                LetterHintsCount = GameSettings.DefaultHintsAmount;
                PlayerPrefs.SetInt("LetterHintsCount",LetterHintsCount);
            }
            
            LetterHintsText.text = LetterHintsCount.ToString();
            hintsLoaded = true;

            // HintStoreManager calls back into this instance for rewards and timer resume, so this
            // must be set before any store opens.
            HintStoreManager.GameManager = this;

            isGameActive = true;
        }

        private List<string> GetRandomizedList(List<string> wordsList)
        {
            // Trims each line, such as stray spaces, before the sequence goes through Randomize
            // and into a list.
            return wordsList.Select(str => str.Trim()).Randomize().ToList();
        }

        private List<string> GetWordsList()
        {
            // Splits on any line ending (\n, \r\n or \r); empty lines are dropped so they never
            // become zero-length words.
            return WordsAsset.Words.Split(new[] {'\r', '\n'}, StringSplitOptions.RemoveEmptyEntries)
                .ToList();
        }

        private void SetWordsAsset()
        {
            var levelIndex = GetLevelIndex();
            WordsAsset = GetWordsAsset(levelIndex);
        }

        private WordsAsset GetWordsAsset(int index)
        {
            // An index with no case throws instead of falling back to another list.
            switch ((LevelIndex)index)
            {
                case LevelIndex.Random:
                    return WordsAssetRandom;
                case LevelIndex.Cities:
                    return WordsAssetCities;
                case LevelIndex.Animals:
                    return WordsAssetAnimals;
                case LevelIndex.Space:
                    return WordsAssetSpace;
                case LevelIndex.Nature:
                    return WordsAssetNature;
                case LevelIndex.Food:
                    return WordsAssetFood;
                case LevelIndex.Clothes:
                    return WordsAssetClothes;
                case LevelIndex.Pos:
                    return WordsAssetPos;
                case LevelIndex.Pets:
                    return WordsAssetPets;
                case LevelIndex.Emotions:
                    return WordsAssetEmotions;
                default:
                    throw new ArgumentOutOfRangeException(nameof(index), index, null);
            }
        }

        private int GetLevelIndex()
        {
            return (int)LevelManager.Instance.LevelIndex;
        }

        private void ResetState()
        {
            GameWinCanvas.gameObject.SetActive(false);
            GameOverCanvas.gameObject.SetActive(false);
        }

        public void GameOver()
        {
            if (!isGameActive)
            {
                return;
            }

            isGameActive = false;

            // The guard above means repeated calls schedule ActualGameOver once; it runs one
            // second later.
            Invoke(nameof(ActualGameOver), 1);
        }

        private void ActualGameOver()
        {
            VideoAdManager.Instance.ShowInterstitialOnLose();

            Utilities.Instance.PlayGameOverSound();
            // Score is words completed so far out of the list length.
            GameOverCanvas.SetResults(game.CurrentWordIndex, game.WordsList.Count);
            GameOverCanvas.gameObject.SetActive(true);
        }

        private void WinGame()
        {
            Utilities.Instance.PlayWinSound();

            Timer.StopTimer();
            // Pets and Pos pass true and skip the unlock below; every other level unlocks the
            // entry at its own index in LevelLocker.
            GameWinCanvas.SetResults(game.CurrentWordIndex, game.WordsList.Count,
                levelManager.LevelIndex == LevelIndex.Pets || levelManager.LevelIndex == LevelIndex.Pos);

            GameWinCanvas.gameObject.SetActive(true);

            if (levelManager.LevelIndex == LevelIndex.Pos || levelManager.LevelIndex == LevelIndex.Pets)
            {
                return;
            }

            levelManager.LevelLocker.UnlockLevel((int)levelManager.LevelIndex);
        }

        public void ShowNewWord()
        {
            // Reaching the end of the list is the win condition; NextWord advances the index
            // before calling here.
            if (game.CurrentWordIndex >= game.WordsList.Count)
            {
                WinGame();
                return;
            }

            // Empties letters so SpawnLetter starts again at pool index 0.
            DestroyLetterViews();

            var word = game.CurrentWord.Trim();

            // Size restarts from the default each word so the shrink below never compounds.
            game.LetterSize = GameSettings.LetterViewSize;
            // With the default limit 9 and modifier 5, a 12-letter word gives -(9 - 12) * 5 = 15,
            // so 200-unit tiles become 185 by 185; words of 9 letters or fewer keep full size.
            if (word.Length > GameSettings.DecreasedWordLengthLimit)
            {
                var decreaseMod = new Vector2(
                    -(GameSettings.DecreasedWordLengthLimit - word.Length) * GameSettings.LongWordsDecreaseModifier,
                    -(GameSettings.DecreasedWordLengthLimit - word.Length) * GameSettings.LongWordsDecreaseModifier);
                game.LetterSize -= decreaseMod;
            }

            var boundingRects = new List<Rect>();
            // Produces exactly one rect per character before any tile is placed.
            GenerateLetterPositions(ref boundingRects, word);

            SpawnLetters(boundingRects, word);

            // Each placed tile takes LetterSize.x * SmallSize.x, and x is half the leftover board
            // width plus half a slot. With defaults and 5 letters: slot 200 * 0.2 = 40, (1400 -
            // 200) * 0.5 + 20 = 620. The y stays as configured.
            game.InitialPlayerWordPosition = new Vector2(
                ((GameSettings.BoardWidth - word.Length * game.LetterSize.x * GameSettings.SmallSize.x) * 0.5f) +
                (game.LetterSize.x * GameSettings.SmallSize.x) * 0.5f, game.InitialPlayerWordPosition.y);

            StartCoroutine(ShowLetters());
        }

        private void SpawnLetters(List<Rect> boundingRects, string word)
        {
            // Pairs character i with rect i, relying on GenerateLetterPositions having produced
            // word.Length rects.
            for (var index = 0; index < word.Length; index++)
            {
                var letter = word[index];
                var rect = boundingRects[index];
                var letterObject = new Letter(rect.x, rect.y, letter);

                letters.Add(SpawnLetter(letterObject));
            }
        }

        /// <summary>
        /// Gives the existing tiles new positions after a wrong answer; only Letter.X and Y change
        /// here, and ShowLetter applies them when the tiles reappear.
        /// </summary>
        private void ResetLettersPosition(ref List<Rect> boundingRects)
        {
            foreach (var letter in letters)
            {
                var newRect = GenerateNonOverlappingRect(boundingRects);

                // A failed placement restarts the whole layout, because the tiles already placed
                // may be what leaves no room; every tile is reassigned on the new pass.
                if (newRect == Rect.zero)
                {
                    boundingRects.Clear();
                    ResetLettersPosition(ref boundingRects);
                    return;
                }

                boundingRects.Add(newRect);

                letter.Letter.X = newRect.x;
                letter.Letter.Y = newRect.y;
            }
        }

        private void GenerateLetterPositions(ref List<Rect> boundingRects, string word)
        {
            foreach (var letter in word)
            {
                var newRect = GenerateNonOverlappingRect(boundingRects);

                // Starts over with an empty layout rather than backing up one letter.
                if (newRect == Rect.zero)
                {
                    boundingRects.Clear();
                    letters.Clear();
                    GenerateLetterPositions(ref boundingRects, word);
                    return;
                }

                boundingRects.Add(newRect);
            }
        }

        /// <summary>
        /// Returns a random LetterSize rect overlapping none in boundingRects, or Rect.zero after
        /// more than CounterLimit overlapping tries (101 draws at most). A real result has size
        /// LetterSize, so it can't equal Rect.zero while that size is non-zero.
        /// </summary>
        private Rect GenerateNonOverlappingRect(List<Rect> boundingRects)
        {
            var counter = 0;
            var newRect = Rect.zero;
            newRect.size = game.LetterSize;

            while (true)
            {
                // Margins keep tiles on the board: x runs from half a tile to BoardWidth minus 0.7
                // of a tile, y from one tile to BoardHeight minus half a tile.
                newRect.position = new Vector2(
                    Random.Range(game.LetterSize.x * .5f, GameSettings.BoardWidth - game.LetterSize.x * .7f),
                    Random.Range(game.LetterSize.y, GameSettings.BoardHeight - game.LetterSize.y * .5f)
                );

                var hasOverlapped = false;
                // With an empty list the first draw succeeds.
                foreach (var rect in boundingRects)
                {
                    if (newRect.Overlaps(rect))
                    {
                        hasOverlapped = true;

                        break;
                    }
                }

                if (hasOverlapped)
                {
                    if (++counter > CounterLimit)
                    {
                        return Rect.zero;
                    }
                }
                else
                {
                    return newRect;
                }
            }
        }

        public void ClickLetter(LetterView letterView)
        {
            if (!isGameActive)
            {
                return;
            }

            Utilities.Instance.PlayLetterClickSound();

            // Animates the tile into the next answer slot before the letter is recorded.
            letterView.ClickLetter(game.NextLetterPosition());

            clickedLetters.Push(letterView);

            // StartCoroutine runs NextWord up to its first wait at once, so its ResetTimer happens
            // before ResetLevel below; WrongWord only starts waiting.
            if (game.ChooseLetter(letterView.Letter))
            {
                if (game.CheckWordCorrectness())
                {
                    StartCoroutine(NextWord());
                }
                else
                {
                    StartCoroutine(WrongWord());
                }

                game.ResetLevel();
            }
        }

        public void UndoClickLetter()
        {
            // The sound plays even when the guard below returns early.
            Utilities.Instance.PlayLetterClickSound();

            if (!isGameActive || game.PlayerWord.Length <= 0)
            {
                return;
            }

            var letterView = clickedLetters.Pop();

            letterView.ReturnLetterBack();

            // Drops the last typed letter, e.g. "CAT" becomes "CA"; a single letter leaves an
            // empty word.
            if (game.PlayerWord.Length > 1)
            {
                game.PlayerWord = game.PlayerWord.Substring(0, game.PlayerWord.Length - 1);
            }
            else
            {
                game.PlayerWord = string.Empty;
            }
        }

        private void DestroyLetterViews()
        {
            // Deactivated rather than destroyed, so the pool can hand them out again.
            letters.ForEach(letter => { letter.gameObject.SetActive(false); });

            letters.Clear();
        }

        private void HideLetters()
        {
            // Shrinks tiles to zero scale but keeps them in letters, so WrongWord can lay out and
            // show the same tiles again.
            foreach (var letter in letters)
            {
                letter.RemoveLetter();
            }
        }

        private LetterView SpawnLetter(Letter letter)
        {
            // The nth tile of a word takes pool entry n; a word longer than LettersPool throws
            // here.
            var letterObject = LettersPool[letters.Count];
            letterObject.gameObject.SetActive(true);
            letterObject.SetLetter(letter, game.LetterSize);
            letterObject.name = letterObject.Letter.Value.ToString();
            // LetterView accepts its manager once, so assigning it again on reuse adds no second
            // listener.
            letterObject.GameManager = this;

            return letterObject;
        }

        private IEnumerator ShowLetters()
        {
            foreach (var letter in letters)
            {
                letter.ShowLetter();

                // Reveals one tile per frame.
                yield return new WaitForEndOfFrame();
            }
        }

        private IEnumerator WrongWord()
        {
            // Each wait is followed by an isGameActive check, so a game that ended meanwhile isn't
            // redrawn.
            yield return new WaitForSeconds(1);

            if (!isGameActive)
            {
                yield break;
            }

            HideLetters();

            Utilities.Instance.PlayWrongWordSound();

            yield return new WaitForSeconds(minDelay);

            if (!isGameActive)
            {
                yield break;
            }

            var boundingRects = new List<Rect>();
            // A fresh list, so the new layout ignores the old positions.
            ResetLettersPosition(ref boundingRects);
            
            Timer.ResumeTimer();

            StartCoroutine(ShowLetters());
        }

        public IEnumerator NextWord()
        {
            // Reset again after the waits so the new word starts with a fresh timer.
            Timer.ResetTimer();
            
            yield return new WaitForSeconds(1);

            HideLetters();
            
            Utilities.Instance.PlayCorrectWordSound();

            // Advancing first lets ShowNewWord either show the next word or, past the last one,
            // call WinGame.
            game.CurrentWordIndex++;
            
            levelManager.PlayerData.AddBrilliant();

            yield return new WaitForSeconds(minDelay);
            
            Timer.ResetTimer();
            
            ShowNewWord();
        }

        public void UseTimeHint()
        {
            // Ignored while the timer is paused, e.g. with a store open, so a pause in effect
            // can't spend a hint.
            if (Timer.IsPaused)
            {
                return;
            }

            // A missing key gives -1 and opens the store just like a count of 0.
            TimerHintsCount = PlayerPrefs.GetInt("TimerHintsCount", -1);

            if (TimerHintsCount <= 0)
            {
                OpenStore(TimeHintStore);
                
                return;
            }

            TimerHintsCount--;
            PlayerPrefs.SetInt("TimerHintsCount", TimerHintsCount);
            TimerHintsText.text = TimerHintsCount.ToString();

            Timer.PauseTimer();
        }

        private void OpenStore(GameObject hintStore)
        {
            // HintStoreManager.HideStore resumes the timer when the panel closes.
            HintStoreManager.ShowStore(hintStore);

            Timer.PauseTimer();
        }

        public void UseLetterHint()
        {
            lastTimeClicked = Time.timeSinceLevelLoad;

            LetterHintsCount = PlayerPrefs.GetInt("LetterHintsCount", -1);

            if (LetterHintsCount <= 0)
            {
                OpenStore(LetterHintStore);

                return;
            }

            // If the typed letters have already left the word, no tile can continue it, so no hint
            // is spent.
            if (!game.CurrentWord.StartsWith(game.PlayerWord))
            {
                return;
            }

            // First interactable tile matching the next needed character; for CurrentWord "HOUSE"
            // and PlayerWord "HO" that is a "U".
            var nextLetter = letters.FirstOrDefault(letter => letter.CanBeClicked(game));

            if (nextLetter == null || !isGameActive)
            {
                return;
            }

            // Spent only once a tile is found and the game is live; the tile is then tapped for
            // the player through ClickLetter.
            LetterHintsCount--;
            PlayerPrefs.SetInt("LetterHintsCount", LetterHintsCount);
            LetterHintsText.text = LetterHintsCount.ToString();

            ClickLetter(nextLetter);
        }

        public void AddTimerHint(int amount)
        {
            shouldGiveTime = true;
            timeAmountToGive = amount;
        }

        public void AddLetterHint(int amount)
        {
            shouldGiveLetter = true;
            letterAmountToGive = amount;
        }

        void Update()
        {
            // Applies queued rewards, then closes the matching store, which also resumes the
            // timer.
            if (shouldGiveLetter)
            {
                LetterHintsCount += letterAmountToGive;
                letterAmountToGive = 0;
                LetterHintsText.text = LetterHintsCount.ToString();
                PlayerPrefs.SetInt("LetterHintsCount", LetterHintsCount);
                shouldGiveLetter = false;
                HintStoreManager.HideStore(LetterHintStore);
            }

            if (shouldGiveTime)
            {
                TimerHintsCount += timeAmountToGive;
                timeAmountToGive = 0;
                TimerHintsText.text = TimerHintsCount.ToString();
                PlayerPrefs.SetInt("TimerHintsCount", TimerHintsCount);
                shouldGiveTime = false;
                HintStoreManager.HideStore(TimeHintStore);
            }
        }

        void OnApplicationQuit()
        {
            // Counts are saved on quit, pause and disable so mid-session changes survive the app
            // closing; before StartGame has loaded them the stored ones are left as they are.
            if (!hintsLoaded)
            {
                return;
            }

            PlayerPrefs.SetInt("TimerHintsCount", TimerHintsCount);
            PlayerPrefs.SetInt("LetterHintsCount", LetterHintsCount);
        }

        void OnApplicationPause(bool pauseStatus)
        {
            if (!hintsLoaded)
            {
                return;
            }

            PlayerPrefs.SetInt("TimerHintsCount", TimerHintsCount);
            PlayerPrefs.SetInt("LetterHintsCount", LetterHintsCount);
        }

        private void OnDisable()
        {
            if (!hintsLoaded)
            {
                return;
            }

            PlayerPrefs.SetInt("TimerHintsCount", TimerHintsCount);
            PlayerPrefs.SetInt("LetterHintsCount", LetterHintsCount);
        }
    }
}
