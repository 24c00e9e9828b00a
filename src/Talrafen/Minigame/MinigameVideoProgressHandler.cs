/*
 * Tracks a minigame's score and hint count, shows both in text fields, and picks a progress sprite
 * by hint count. Initialize must run first to set the targets; AddPoints and IncrementHintsFound
 * then update the state and refresh the sprite.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Talrafen.Minigame 
{
	public class MinigameVideoProgressHandler : MonoBehaviour 
	{
		[SerializeField] Sprite[] progressImages;
		[Header("References")]
		[SerializeField] TMP_Text textCurrentPoints;
		[SerializeField] TMP_Text textMaxPoints;
		[SerializeField] TMP_Text textFoundHints;
		[SerializeField] TMP_Text textNumHints;
		[SerializeField] Image personImage;

		int currentPoints;
		int neededPoints;
		int foundHints;

		int numRealHints;

		
		public void Initialize(int maxPoints, int numRealHints)
		{
			currentPoints = 0;
			neededPoints = maxPoints;
			this.numRealHints = numRealHints;
			textMaxPoints.SetText(neededPoints.ToString());
			// Shows the starting score of 0; the sprite it picks still uses the old hint count,
			// which the later RefreshImage call redoes.
			AddPoints(0);

			foundHints = 0;
			textFoundHints.SetText(foundHints.ToString());

			textNumHints.SetText(numRealHints.ToString());

			RefreshImage();
		}

		public void AddPoints(int points)
		{
			// The score never drops below zero and has no upper cap: with 2 points, AddPoints(-5)
			// leaves 0.
			currentPoints = Mathf.Max(0, currentPoints + points);
			textCurrentPoints.SetText(currentPoints.ToString());
			RefreshImage();
		}

		public void IncrementHintsFound()
		{
			foundHints++;
			RefreshImage();
			textFoundHints.SetText(foundHints.ToString());
		}

		public void RefreshImage()
		{
			if (progressImages.Length == 0) return;

			// With 3 real hints and 5 found, index 3 is used, so the array needs at least
			// numRealHints + 1 sprites.
			int index = Mathf.Min(foundHints, numRealHints);
			personImage.sprite = progressImages[index];
		}

		public bool HasHintsLeft()
		{
			return foundHints < numRealHints;
		}
	}
}
