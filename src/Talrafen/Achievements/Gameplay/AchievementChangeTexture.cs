using UnityEngine;
using Talrafen.Achievements.Gameplay;
using Talrafen.Savegame;

namespace Talrafen.Achievements.Gameplay
{
	[RequireComponent(typeof(MeshRenderer))]
	public class AchievementChangeTexture : MonoBehaviour
	{
		[SerializeField] private Texture2D[] textures;

		private void Awake()
		{
			MeshRenderer mesh = GetComponent<MeshRenderer>();

			int achievements = SaveGame.AchievementCount();
			if (achievements == 0)
				return; //There is no reason to destroy this script, because it will always have 0 achievments, because the scene is not exited.
			mesh.material.mainTexture = textures[Mathf.Clamp(achievements - 1, 0, textures.Length - 1)];

			Destroy(this);
		}
	}
}
