/*
 * Runs a memory game of twelve cards, two of each of six types, laid out in random order. In a
 * turn the player flips up to two cards with a squash-and-stretch tween. A matched pair is
 * removed. A mismatch leads to a quiz question that costs a health point when answered wrong, and
 * a matched GOLDI pair leads to a bonus question that can restore one. A MOUSE card swaps two
 * random remaining cards. Input is blocked from a pick until the turn ends, and the dialogs chain
 * through callbacks back to EndTurn. Four counted pairs win and zero health loses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Talrafen.Navigation;

namespace Talrafen.Minigame
{
    /// <summary>
    /// The main script for the memory minigame
    /// </summary>
    public class MinigameMemory : MinigameCanvas
    {
        /// <summary>
        /// ID of the minigame
        /// </summary>
        public const string ID = "memory";

        public override string MinigameID => ID;

        private string WrongPairText => new I2.Loc.LocalizedString(_wrongPairText);
        private string GoldiPairText => new I2.Loc.LocalizedString(_goldiPairText);

        private string WrongAnswerText => new I2.Loc.LocalizedString(_wrongAnswerText);
        private string CorrectAnswerText => new I2.Loc.LocalizedString(_correctAnswerText);
        private string WrongGoldiAnswerText => new I2.Loc.LocalizedString(_wrongGoldiAnswerText);
        private string CorrectGoldiAnswerText => new I2.Loc.LocalizedString(_correctGoldiAnswerText);
        /// <summary>
        /// Set on each pick and cleared by EndTurn or after a first non-MOUSE card, so clicks
        /// during flips, dialogs and swaps are ignored.
        /// </summary>
        private bool CardInputDisabled { get; set; }

        [SerializeField]
        private List<MinigameMemoryQuestionData> _questions = new List<MinigameMemoryQuestionData>();

        /// <summary>
        /// Cards still in play; matched pairs are removed, so swaps only pick among these.
        /// </summary>
        private readonly List<MemoryCard> _cards = new List<MemoryCard>();

        /// <summary>
        /// Memory Card prefab.
        /// </summary>
        [SerializeField]
        private MemoryCard _memorycardPrefab;

        [SerializeField]
        private AudioClip _giggleSound;
        [SerializeField]
        private AudioClip _turnCardSound;
        [SerializeField]
        private MemoryHealthBar _healthBar;
        [SerializeField]
        private MinigameMemoryQuestionDialog _questionDialog;
        [SerializeField]
        private MinigameMemoryHintDialog _hintDialog;

        [SerializeField]
        private string _wrongPairText;

        [SerializeField]
        private string _goldiPairText;

        [SerializeField]
        private string _wrongAnswerText;
        [SerializeField]
        private string _correctAnswerText;
        [SerializeField]
        private string _wrongGoldiAnswerText;
        [SerializeField]
        private string _correctGoldiAnswerText;

        [SerializeField]
        private Sprite _spriteBluetooth1;
        [SerializeField]
        private Sprite _spriteBluetooth2;
        [SerializeField]
        private Sprite _spriteGoldi;
        [SerializeField]
        private Sprite _spriteMouse;
        [SerializeField]
        private Sprite _spriteUpdate1;
        [SerializeField]
        private Sprite _spriteUpdate2;
        [SerializeField]
        private Sprite _spriteSave1;
        [SerializeField]
        private Sprite _spriteSave2;
        [SerializeField]
        private Sprite _spriteWifi1;
        [SerializeField]
        private Sprite _spriteWifi2;

        [SerializeField]
        private MemoryFeedbackPanel _feedbackPanel;

        /// <summary>
        /// First and second card of the current turn; both are null between turns.
        /// </summary>
        private MemoryCard _currentlySelectedCard0;
        private MemoryCard _currentlySelectedCard1;
        /// <summary>
        /// Remembers which kind of question is open, since OnDialogReturn receives only the answer
        /// result.
        /// </summary>
        private bool _questionIsGoldiQuestion;

        /// <summary>
        /// Random number generator.
        /// </summary>
        private System.Random _rng;
        /// <summary>
        /// _tweenCard0 holds the latest flip or swap, and SelectCard refuses picks while it is
        /// active.
        /// </summary>
        private Sequence _tweenCard0;
        private Sequence _tweenCard1;

        /// <summary>
        /// Counts only SAVE, WIFI, REFRESH and BLUETOOTH pairs; four of them win.
        /// </summary>
        private int _pairsFound;

        [SerializeField]
        private GameObject _menuBackground;
        /// <summary>
        /// Starts at the maximum of 5 and is kept between 0 and 5 by the health methods.
        /// </summary>
        private int _currentHealth = 5;

        /// <summary>
        /// Questions already drawn; they are poured back into _questions once that list runs empty.
        /// </summary>
        private readonly List<MinigameMemoryQuestionData> _alreadyAskedQuestions = new List<MinigameMemoryQuestionData>();

        /// <summary>
        /// Initialisation.
        /// </summary>
        void Awake()
        {
            _rng = new System.Random();

            // The background is shown only when an active object named Main Menu exists in the
            // scene.
            _menuBackground.SetActive(GameObject.Find("Main Menu") != null);

            //Create Panel cards + initialise

            _cards.Add(SpawnCardsOfType(MemoryCard.CardType.SAVE, _spriteSave1));
            _cards.Add(SpawnCardsOfType(MemoryCard.CardType.SAVE, _spriteSave2));

            _cards.Add(SpawnCardsOfType(MemoryCard.CardType.BLUETOOTH, _spriteBluetooth1));
            _cards.Add(SpawnCardsOfType(MemoryCard.CardType.BLUETOOTH, _spriteBluetooth2));

            // GOLDI and MOUSE pairs share one sprite, while the other four types use two different
            // sprites per pair.
            _cards.Add(SpawnCardsOfType(MemoryCard.CardType.GOLDI, _spriteGoldi));
            _cards.Add(SpawnCardsOfType(MemoryCard.CardType.GOLDI, _spriteGoldi));

            _cards.Add(SpawnCardsOfType(MemoryCard.CardType.MOUSE, _spriteMouse));
            _cards.Add(SpawnCardsOfType(MemoryCard.CardType.MOUSE, _spriteMouse));

            _cards.Add(SpawnCardsOfType(MemoryCard.CardType.REFRESH, _spriteUpdate1));
            _cards.Add(SpawnCardsOfType(MemoryCard.CardType.REFRESH, _spriteUpdate2));

            _cards.Add(SpawnCardsOfType(MemoryCard.CardType.WIFI, _spriteWifi1));
            _cards.Add(SpawnCardsOfType(MemoryCard.CardType.WIFI, _spriteWifi2));

            // Add them to parent and shuffle order

            AttachCardsToContainer();


            // Dialogs start closed and open only from the match and question callbacks.
            _hintDialog.Close();
            _questionDialog.Close();
            _feedbackPanel.Close();
        }

        /// <summary>
        /// Spawn new cards of a specific type.
        /// </summary>
        private MemoryCard SpawnCardsOfType(MemoryCard.CardType type, Sprite sprite)
        {
            MemoryCard card = Instantiate(_memorycardPrefab);

            card.MemoryType = type;

            card.FrontImage = sprite;


            // Next excludes its upper bound, so each card gets a tilt of -4 to 3 degrees.
            int rand = _rng.Next(-4, 4);

            card.transform.Rotate(new Vector3(0, 0, rand));

            card.Initialize(this);

            return card;
        }

        /// <summary>
        /// Shuffle cards & Add cards to game object container.
        /// </summary>
        private void AttachCardsToContainer()
        {
            // Sorting by a random key per card shuffles this copy; _cards itself keeps its order.
            List<MemoryCard> cards =
                _cards.OrderBy(a => _rng.Next()).ToList<MemoryCard>();

            Transform containerTransform = transform.Find("ContainerGame/Panel/MemoryArea/MemoryContainer");

            // Cards are parented in shuffled order, so their sibling order follows the shuffle.
            foreach (MemoryCard card in cards)
            {
                card.transform.SetParent(containerTransform);
                // SetParent keeps world scale by default, which can change localScale under a
                // scaled canvas; this sets it back to one.
                card.transform.localScale = Vector3.one;
            }
        }

        public void SelectCard(MemoryCard card)
        {
            // Picks are dropped while input is blocked or while the last flip or swap tween is
            // still running.
            if (CardInputDisabled || _tweenCard0 != null && _tweenCard0.IsActive())
                return;

            // Clicking the face-up first card again does nothing.
            if (_currentlySelectedCard0 == card)
                return;

            DisableInput();

            SoundPlayer.PlayOneShot(_turnCardSound);

            // Flip: squash to zero width, switch the face halfway through via card.SelectCard,
            // then stretch back, 0.25 seconds for each half.
            _tweenCard0 = DOTween.Sequence();
            _tweenCard0.Append(card.transform.DOScaleX(0, 0.25f));
            _tweenCard0.AppendCallback(card.SelectCard);
            _tweenCard0.Append(card.transform.DOScaleX(1, 0.25f));

            _tweenCard0.OnComplete(() =>
            {
                // The branch is chosen when the flip ends, not at the click.
                if (_currentlySelectedCard0 == null)
                {
                    // no card selected yet
                    _currentlySelectedCard0 = card;

                    if (card.MemoryType == MemoryCard.CardType.MOUSE)
                    {
                        PlayGiggleSound();
                        // A MOUSE as the first card swaps two cards and then ends the turn, so the
                        // player gets no second pick.
                        SwitchTwoCards(true);
                    }
                    else
                        EnableInput();
                }
                else
                {
                    _currentlySelectedCard1 = card;

                    if (card.MemoryType == MemoryCard.CardType.MOUSE)
                    {
                        PlayGiggleSound();
                        //Shuffle the positions of the other two cards
                        SwitchTwoCards(false);

                        // A MOUSE as the second card counts as a wrong pair without the shake, so
                        // a question still follows; here the swap does not end the turn.
                        OnWrongMatch(_currentlySelectedCard0, card, false);
                    }
                    else
                         Match(_currentlySelectedCard0, card);

                }
            });
        }

        /// <summary>
        /// Ends the current turn.
        /// </summary>
        private void EndTurn()
        {
            // Each selected card flips back with the same tween, and its slot is cleared at once,
            // so the next turn starts empty even while the tweens run.
            if (_currentlySelectedCard0 != null)
            {
                _tweenCard0 = DOTween.Sequence();
                _tweenCard0.Append(_currentlySelectedCard0.transform.DOScaleX(0, 0.25f));
                _tweenCard0.AppendCallback(_currentlySelectedCard0.DeselectCard);
                _tweenCard0.Append(_currentlySelectedCard0.transform.DOScaleX(1, 0.25f));
                _currentlySelectedCard0 = null;
            }

            if (_currentlySelectedCard1 != null)
            {
                _tweenCard1 = DOTween.Sequence();
                _tweenCard1.Append(_currentlySelectedCard1.transform.DOScaleX(0, 0.25f));
                _tweenCard1.AppendCallback(_currentlySelectedCard1.DeselectCard);
                _tweenCard1.Append(_currentlySelectedCard1.transform.DOScaleX(1, 0.25f));
                _currentlySelectedCard1 = null;
            }

            // Input comes back at once, but the new flip tween in _tweenCard0 still blocks picks
            // until it finishes.
            EnableInput();
        }

        /// <summary>
        /// Removes cards from the array and hides Card GameObjects.
        /// </summary>
        private void RemoveCardPair(MemoryCard card1, MemoryCard card2)
        {
            // MOUSE cards are never removed, so they stay on the board.
            if (card1.MemoryType == MemoryCard.CardType.MOUSE || card2.MemoryType == MemoryCard.CardType.MOUSE)
                return;

            // GOLDI pairs are hidden and removed but do not count toward the win.
            if (card1.MemoryType == MemoryCard.CardType.SAVE || card1.MemoryType == MemoryCard.CardType.WIFI ||
                card1.MemoryType == MemoryCard.CardType.REFRESH || card1.MemoryType == MemoryCard.CardType.BLUETOOTH)
                _pairsFound++;

            card1.Hide();
            card2.Hide();

            _cards.Remove(card1);
            _cards.Remove(card2);
        }

        /// <summary>
        /// Check if cards match.
        /// </summary>
        private void Match(MemoryCard card1, MemoryCard card2)
        {
            // Cards match by type only, so two different sprites of one type still pair up.
            if (card1.MemoryType == card2.MemoryType)
            {
                RemoveCardPair(card1, card2);

                // The turn goes on only after the feedback panel calls back. A GOLDI pair then
                // shows its hint and a bonus question, and any other pair ends the turn.
                _feedbackPanel.ShowFeedback(card1.FrontImage, card2.FrontImage, () =>
                {
                    if (card1.MemoryType == MemoryCard.CardType.GOLDI)
                    {
                        _hintDialog.ShowDialog(GoldiPairText, () =>
                       {
                           TriggerQuestionDialog(true);
                       });
                    }
                    else
                        EndTurn();
                });
            }
            else
            {
                OnWrongMatch(card1, card2);
            }

            // Checked right after the match, without waiting for the feedback callback; the fourth
            // counted pair calls Win at once.
            if (_pairsFound >= 4)
                Win();
        }

        /// <summary>
        /// Called when an unmatched pair is picked.
        /// </summary>
        private void OnWrongMatch(MemoryCard card1, MemoryCard card2, bool animate = true)
        {
            PlayWrongSound();

            if (animate)
            {
                // Both cards shake sideways for half a second.
                card1.transform.DOPunchPosition(new Vector3(4, 0), 0.5f, 10);
                card2.transform.DOPunchPosition(new Vector3(4, 0), 0.5f, 10);
            }

            // The hint opens after one second, while both cards are still face up.
            StartCoroutine(ShowWrongPairDialogAfterWait());
        }

        private IEnumerator ShowWrongPairDialogAfterWait()
        {
            yield return new WaitForSeconds(1);

            _hintDialog.ShowDialog(WrongPairText, () =>
            {
                // Closing this hint opens a normal question, whose result can cost health.
                TriggerQuestionDialog(false);
            });
        }

        /// <summary>
        ///   Queued questions with a random pick.
        /// </summary>
        private void TriggerQuestionDialog(bool isGoldiQuestion)
        {
            _questionIsGoldiQuestion = isGoldiQuestion;

            // Questions are drawn without repeats until all have been asked, then the asked ones
            // move back and drawing starts over. With 3 questions, the fourth draw refills the
            // list. At least one question must be configured, or the index lookup fails.
            if (_questions.Count == 0)
            {
                _questions.AddRange(_alreadyAskedQuestions);
                _alreadyAskedQuestions.Clear();
            }

            var randomIndex = _rng.Next(_questions.Count);

            MinigameMemoryQuestionData dataset = _questions[randomIndex];
            _alreadyAskedQuestions.Add(dataset);
            _questions.RemoveAt(randomIndex);
            _questionDialog.ShowDialog(dataset, OnDialogReturn);
        }

        private void PlayGiggleSound()
        {
            SoundPlayer.PlayOneShot(_giggleSound);
        }

        private void SwitchTwoCards(bool endTurnAfter)
        {
            Debug.Log("Switching two cards.");

            // Two random cards from those still in play; a selected card can be among them.
            List<MemoryCard> cards = _cards.OrderBy(a => _rng.Next()).ToList();

            MemoryCard card0 = cards[0];
            MemoryCard card1 = cards[1];

            Vector3 card1oldPosition = card1.transform.localPosition;
            Vector3 card0oldPosition = card0.transform.localPosition;

            _tweenCard0 = DOTween.Sequence();
            // Both moves run together over one second, and keeping the sequence in _tweenCard0
            // blocks picks meanwhile.
            _tweenCard0.Append(card1.transform.DOLocalMove(card0oldPosition, 1f));
            _tweenCard0.Join(card0.transform.DOLocalMove(card1oldPosition, 1f));

            _tweenCard0.onComplete = () =>
            {
                // After the move, the sibling indices are swapped as well, so the hierarchy order
                // matches where the cards now stand.
                var oldSiblingIndex = card0.transform.GetSiblingIndex();
                card0.transform.SetSiblingIndex(card1.transform.GetSiblingIndex());
                card1.transform.SetSiblingIndex(oldSiblingIndex);

                if (endTurnAfter)
                    EndTurn();
            };
        }

        private void GainHealthPoint()
        {
            // Capped at 5, so at 5 a correct bonus answer leaves it at 5.
            _currentHealth = Math.Min(_currentHealth + 1, 5);

            _healthBar.HealthChanged(_currentHealth);
        }

        private void RemoveHealthPoint()
        {
            // Floored at 0; going from 1 to 0 calls Lose before the bar is updated.
            _currentHealth = Math.Max(_currentHealth - 1, 0);

            if (_currentHealth <= 0)
                Lose();

            _healthBar.HealthChanged(_currentHealth);
        }

        void OnDialogReturn(bool result)
        {
            Debug.Log($"Question done - Result: {result}");

            // For a bonus question, a right answer plays a sound and restores a point, and a wrong
            // answer costs nothing. For a normal question, a wrong answer costs a point and a
            // right answer only plays a sound. Every branch ends the turn once its hint is closed.
            if (_questionIsGoldiQuestion)
            {
                if (result)
                {
                    PlayCorrectSound();
                    GainHealthPoint();

                    _hintDialog.ShowDialog(CorrectGoldiAnswerText, () =>
                    {
                        EndTurn();
                    });
                }
                else
                {
                    _hintDialog.ShowDialog(WrongGoldiAnswerText, () =>
                   {
                       EndTurn();
                   });
                }
            }
            else
            {
                if (!result)
                {
                    PlayWrongSound();
                    RemoveHealthPoint();
                    _hintDialog.ShowDialog(WrongAnswerText, () =>
                    {
                        EndTurn();
                    });
                }
                else
                {
                    PlayCorrectSound();
                    _hintDialog.ShowDialog(CorrectAnswerText, () =>
                      {
                          EndTurn();
                      });
                }
            }
        }

        private void DisableInput()
        {
            CardInputDisabled = true;
        }

        private void EnableInput()
        {
            CardInputDisabled = false;
        }

        /// <summary>
        ///   Ends the minigame - completed successfully
        /// </summary>
        public void Win()
        {
            // 100 meets the base class threshold, so the win panel shows and the minigame is
            // unlocked.
            CloseWithScore(100);
        }


        /// <summary>
        ///   Ends the minigame - not completed successfully
        /// </summary>
        public void Lose()
        {
            // 0 is below the threshold and shows the lose panel.
            CloseWithScore(0);
        }
    }
}
