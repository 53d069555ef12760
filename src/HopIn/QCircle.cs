using UnityEngine;

namespace HopIn
{
    /// <summary>
    /// One circle of the level: turns off its two crossing triggers once crossed and takes the
    /// general colour; Show brings both back when the circle comes round again.
    /// </summary>
    public class QCircle : MonoBehaviour
    {
        private GameObject aboveCircle;
        private GameObject underCircle;
        private SpriteRenderer spriteRenCircle;
        private Color initColor;

        private void Awake()
        {
            aboveCircle = transform.Find("AboveCircle").gameObject;
            underCircle = transform.Find("UnderCircle").gameObject;
            spriteRenCircle = GetComponent<SpriteRenderer>();
            initColor = spriteRenCircle.color;
        }

        public void Hide()
        {
            aboveCircle.SetActive(false);
            underCircle.SetActive(false);
        }

        public void Show()
        {
            aboveCircle.SetActive(true);
            underCircle.SetActive(true);
            spriteRenCircle.color = initColor;
        }

        public void CircleColorChange()
        {
            spriteRenCircle.color = QGameManager.instance.generalColor;
        }
    }
}
