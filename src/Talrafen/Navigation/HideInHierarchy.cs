/*
 * Empty marker component that HotspotNeighbors adds to its generated Neighbors container.
 */
using UnityEngine;

namespace Talrafen.Navigation
{
	[ExecuteInEditMode]
	public class HideInHierarchy : MonoBehaviour
	{
	}
}
