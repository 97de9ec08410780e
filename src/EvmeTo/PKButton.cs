/*
 * Reports a click on its object's collider to a single listener, passing buttonIndex, the index
 * its owner assigns. Unity calls OnMouseUpAsButton only when the press and the release are both
 * over the same collider.
 */
using UnityEngine;

namespace EvmeTo
{
    public class PKButton : MonoBehaviour
    {
        public interface IPKButtonListener
        {
            void PKButton_Clicked(int buttonIndex);
        }

        public int buttonIndex = 0;
        private IPKButtonListener pkButtonListener = null;

        public void addPKButtonListener(IPKButtonListener pkButtonListener)
        {
            this.pkButtonListener = pkButtonListener;
        }

        void OnMouseUpAsButton()
        {
            if (pkButtonListener != null)
            {
                pkButtonListener.PKButton_Clicked(buttonIndex);
            }
        }
    }
}
