/*
 * Waits one second after start, then turns the overlay image opaque white and fades its alpha to
 * zero over one second before closing the modal canvas.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Talrafen.Navigation;

namespace Talrafen.Minigame
{
    public class PhotoFlash : ModalCanvas
    {
        [SerializeField]
        private Image _flash;
        
        private void Start()
        {
            StartCoroutine(TakePhoto());
        }

        private IEnumerator TakePhoto()
        {
            yield return new WaitForSeconds(1);

            _flash.color = Color.white;
            _flash.DOColor(new Color(1, 1, 1, 0), 1).OnComplete(Close);
        }
    }
}
