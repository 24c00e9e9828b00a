/*
 * Tests the poster puzzle, in which pieces are dragged onto target places. Build creates a camera,
 * two pieces starting at (0,100) and (100,100), and two targets at (200,300) and (400,300),
 * linking each piece to its target through correctPosition. Drag sends the full pointer sequence
 * (down, begin-drag, drag, up) and waits 0.4 s for the drop to settle. The tests then check piece
 * positions and whether the end panel is active.
 */
using Talrafen.Minigame;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Talrafen.Tests
{
    public class MiniBPosterTests : MiniBTest
    {
        private MinigamePoster _game;
        private readonly MinigamePosterPiece[] _pieces = new MinigamePosterPiece[2];
        private readonly Vector3[] _targets = { new Vector3(200, 300), new Vector3(400, 300) };

        private void Build()
        {
            Host.Build(() =>
            {
                new GameObject("Main Camera", typeof(Camera));
                var root = Ui("Poster");
                _game = root.AddComponent<MinigamePoster>();
                Panels(root);
                for (int i = 0; i < 2; i++)
                {
                    var target = Ui("Place", root);
                    target.transform.position = _targets[i];
                    var piece = Ui("Piece", root, typeof(Image), typeof(MinigamePosterPiece));
                    // Piece i starts at (100 * i, 100), that is (0,100) and (100,100), away from
                    // both targets.
                    piece.transform.position = new Vector3(100 * i, 100);
                    _pieces[i] = Host.Set(piece.GetComponent<MinigamePosterPiece>(), "correctPosition", target.transform);
                }
            });
            Host.Tick();
        }

        private static void Drag(MinigamePosterPiece piece, Vector3 to)
        {
            // Press and begin-drag use the piece's current position, while drag and release use
            // the destination point.
            var (go, from) = (piece.gameObject, Pointer(piece.transform.position));
            ExecuteEvents.Execute(go, from, ExecuteEvents.pointerDownHandler);
            ExecuteEvents.Execute(go, from, ExecuteEvents.beginDragHandler);
            ExecuteEvents.Execute(go, Pointer(to), ExecuteEvents.dragHandler);
            ExecuteEvents.Execute(go, Pointer(to), ExecuteEvents.pointerUpHandler);
            Host.Run(0.4f);
        }

        /// <summary>
        /// True once the panel at Panels/End is active, whatever its text.
        /// </summary>
        private bool Ended => _game.transform.Find("Panels/End").gameObject.activeSelf;

        [Fact]
        public void PiecesDroppedNearTheirPlaceLockAndAllPlacedWin()
        {
            Build();
            // An offset of (20,10), about 22 units, is near enough: the piece snaps exactly onto
            // its target.
            Drag(_pieces[0], _targets[0] + new Vector3(20, 10));
            Assert.Equal(_targets[0], _pieces[0].transform.position);

            // An offset of 40 is too far, so the piece returns to its start at (100,100).
            Drag(_pieces[1], _targets[1] + new Vector3(40, 0));
            Assert.Equal(new Vector3(100, 100), _pieces[1].transform.position);
            Drag(_pieces[1], _targets[1]);
            // Placing the last piece does not end the game at once. The end panel reads "won" only
            // after a further 0.7 s.
            Assert.False(Ended);
            Host.Run(0.7f);
            Assert.True(EndShown(_game, "won"));
        }

        [Fact]
        public void LockedPieceShakesAndFallsOutAndCountsAgain()
        {
            Build();
            Drag(_pieces[0], _targets[0]);
            // After 5.5 s the locked piece has started shaking: it has moved but stays within 20
            // units of its place. After 0.3 s more it has fallen below the target's y of 300.
            Host.Run(5.5f);
            Assert.NotEqual(_targets[0], _pieces[0].transform.position);
            Assert.True(Vector3.Distance(_targets[0], _pieces[0].transform.position) < 20);
            Host.Run(0.3f);
            Assert.True(_pieces[0].transform.position.y < 300);

            // Dragging piece 0 back here and then placing piece 1 does not end the game within 1.5
            // s, and piece 0 sits at its start (0,100). Only the next drag of piece 0 leads to the
            // win, 1.1 s later.
            Drag(_pieces[0], _targets[0]);
            Drag(_pieces[1], _targets[1]);
            Host.Run(1.5f);
            Assert.False(Ended);
            Assert.Equal(new Vector3(0, 100), _pieces[0].transform.position);

            Drag(_pieces[0], _targets[0]);
            Host.Run(1.1f);
            Assert.True(EndShown(_game, "won"));
        }
    }
}
