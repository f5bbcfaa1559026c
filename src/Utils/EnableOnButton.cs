/*
 * On click, after delay seconds, sets enableOnTap active or inactive according to enable.
 */
using UnityEngine;

namespace Utils
{
    public class EnableOnButton : Button
    {
        [SerializeField]
        private GameObject enableOnTap;
        [SerializeField]
        private bool enable;

        /// <summary>
        /// Defaults to 0.01 seconds, so the change happens after the click rather than during it.
        /// </summary>
        [SerializeField]
        private float delay = 0.01f;

        protected override void OnClick()
        {
            this.Invoke("Clicked", delay);
        }

        private void Clicked()
        {
            enableOnTap.SetActive(enable);
        }
    }
}
