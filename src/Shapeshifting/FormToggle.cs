/*
 * Shows exactly one of the first two children: the first by default, or the second if
 * startWithSecondaryForm is set. Each shapeshift message received through the Shapeshifty base
 * flips which child is active.
 */
using UnityEngine;

namespace Bubble.Shapeshifting {
    public class FormToggle : Shapeshifty {
        private Transform initialForm;
        private Transform secondaryForm;

        public bool startWithSecondaryForm = false;

        private bool toggled;

        private void Start() {
            // The object needs at least two children; any beyond the second are untouched.
            initialForm   = this.transform.GetChild(0);
            secondaryForm = this.transform.GetChild(1);

            toggled = startWithSecondaryForm;
            // The starting state is applied once here, so the children's active flags in the scene
            // don't matter.
            Shift();
        }

        private void Shift() {
            initialForm.gameObject.SetActive(!toggled);
            secondaryForm.gameObject.SetActive(toggled);
        }

        protected override void OnShapeshift() {
            toggled = !toggled;
            Shift();
        }
    }
}
