/*
 * Ends the poster minigame once every piece sits correctly. It counts the pieces not yet in place,
 * starting from the number of child pieces. A locked piece lowers the count with a correct sound,
 * and a piece that falls out raises it with a wrong sound. At zero it stops all shaking, waits one
 * second and closes with a winning score.
 */
using System.Collections;
using UnityEngine;

namespace Talrafen.Minigame
{
    public class MinigamePoster : MinigameCanvas
    {
        /// <summary>
        /// ID of the minigame
        /// </summary>
        public const string ID = "poster";

        public override string MinigameID => ID;

        /// <summary>
        /// Offset threshold for correction note.
        /// </summary>
        [SerializeField]
        private float offsetThreshold = 30;

        /// <summary>
        /// With 3 pieces, lock, lock, fall out, lock, lock gives 2, 1, 2, 1, 0, and the last lock
        /// ends the game.
        /// </summary>
        private int numWrongPieces = -1;

        private MinigamePosterPiece[] pieces;

        private void Awake()
        {
            // Pieces are gathered in Awake, which runs before OnEnable subscribes to their events.
            pieces = GetComponentsInChildren<MinigamePosterPiece>();
            numWrongPieces = pieces.Length;

            foreach (var p in pieces)
            {
                p.Initialize(this);
            }
        }

        private void OnEnable()
        {
            foreach (var p in pieces)
            {
                p.CorrectLocked += PieceCorrectLocked;
                p.FallenOut += PieceFallenOut;
            }
        }

        private void OnDisable()
        {
            foreach (var p in pieces)
            {
                p.CorrectLocked -= PieceCorrectLocked;
                p.FallenOut -= PieceFallenOut;
            }
        }

        public float GetOffsetThreshhold()
        {
            return offsetThreshold;
        }

        private void PieceFallenOut()
        {
            PlayWrongSound();
            numWrongPieces++;
        }

        private void PieceCorrectLocked()
        {
            PlayCorrectSound();
            numWrongPieces--;

            // Also triggers if the count drops below zero.
            if (numWrongPieces <= 0)
                StartCoroutine(EndGameWithDelay());
        }

        private IEnumerator EndGameWithDelay()
        {
            foreach (var p in pieces)
            {
                p.StopShaking();
            }

            yield return new WaitForSeconds(1f);

            CloseWithScore(100);
        }
    }
}
