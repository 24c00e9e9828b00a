// Stand-in for TextMeshPro (TMPro), written for this project from the game's calls.
//
// Layout rule used for hit tests (there is no real text layout here): the visible text (tags stripped, see
// TMP_TextInfo) lies on ONE line that fills the text's RectTransform. Every visible character gets the same
// width = rect width / number of visible characters, the first starting at the rect's left edge; the line is
// as tall as the rect. With camera == null (Screen Space Overlay canvas) world corners are screen positions;
// otherwise the corners are projected with camera.WorldToScreenPoint.
using UnityEngine;

namespace TMPro
{
    /// <summary>Hit tests on text.</summary>
    public static class TMP_TextUtilities
    {
        /// <summary>Index (into textInfo.linkInfo) of the link under the screen position, or -1.</summary>
        public static int FindIntersectingLink(TMP_Text text, Vector3 position, Camera camera)
        {
            if (text == null)
                return -1;
            TMP_TextInfo info = text.textInfo;
            if (info.linkCount == 0 || info.characterCount == 0)
                return -1;

            RectTransform rectTransform = text.rectTransform;
            if (rectTransform == null)
                return -1;
            Vector3[] corners = new Vector3[4];
            rectTransform.GetWorldCorners(corners);
            float left = float.MaxValue, right = float.MinValue, bottom = float.MaxValue, top = float.MinValue;
            for (int i = 0; i < 4; i++)
            {
                Vector3 corner = camera != null ? camera.WorldToScreenPoint(corners[i]) : corners[i];
                if (corner.x < left) left = corner.x;
                if (corner.x > right) right = corner.x;
                if (corner.y < bottom) bottom = corner.y;
                if (corner.y > top) top = corner.y;
            }
            if (position.x < left || position.x > right || position.y < bottom || position.y > top || right <= left)
                return -1;

            float charWidth = (right - left) / info.characterCount;
            int index = (int)((position.x - left) / charWidth);
            if (index >= info.characterCount)
                index = info.characterCount - 1;

            for (int i = 0; i < info.linkCount; i++)
            {
                TMP_LinkInfo link = info.linkInfo[i];
                if (index >= link.linkTextfirstCharacterIndex &&
                    index < link.linkTextfirstCharacterIndex + link.linkTextLength)
                    return i;
            }
            return -1;
        }
    }
}
