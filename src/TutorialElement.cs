/*
 * Holds tutorial button references, grouped by scene in the inspector headers, each wrapped in a
 * Link that clones its button into a hidden dummy under another parent. A caller runs PrepareDummy
 * first, then ShowDummy or ShowDummyWithSize to place the copy over the source, and finally
 * ClearDummy to destroy it. Clicking the dummy runs a supplied check and forwards the click to the
 * real button only if the check passes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TutorialElement : MonoBehaviour {

    #region Variables

    [Header("로비 씬 꺼")]
    [SerializeField]
    public Link NewbieButton;

    [SerializeField]
    public Link NewbieButtonDummy;

    [SerializeField]
    public Link NewZombiePopup;

    [SerializeField]
    public Link ResearchButton;

    [SerializeField]
    public Link LevelUpButton;

    [SerializeField]
    public Link ResearchBackButton;

    [SerializeField]
    public Link SelectStageButton;

    [SerializeField]
    public Link Stage1Button;

    [SerializeField]
    public Link AccountLvUpWindow;

    [SerializeField]
    public Link ProductTab;

    [SerializeField]
    public Link DispatchButton;

    [SerializeField]
    public Link DispatchSelectZombie;

    [SerializeField]
    public Link DispatchSlider;

    [SerializeField]
    public Link DispatchSendButton;

    [Header("배틀 씬 꺼")]
    [SerializeField]
    public Link GameExit;

    #endregion Variables


    [Serializable]
    public class Link {
        public Button Target {
            get;
            set;
        }

        public Button Origin;

        public GameObject HideObj;

        public Button Dummy;

        GameObject dummyObj;

        public void PrepareDummy(Transform _parent, Func<bool> _targetAction) {

            if (Dummy != null) {
                this.dummyObj = Instantiate(Dummy.gameObject);
            } else {

                // HideObj is switched off only around Instantiate, so if it lies inside Origin's
                // hierarchy the clone gets an inactive copy while the original shows it again.
                if (this.HideObj != null) {
                    this.HideObj.SetActive(false);
                }

                this.dummyObj = Instantiate(Origin.gameObject);

                if (this.HideObj != null) {
                    this.HideObj.SetActive(true);
                }
            }

            this.dummyObj.transform.SetParent(_parent);
            // SetParent keeps world scale by default, so the local scale is reset to one after
            // reparenting.
            this.dummyObj.transform.localScale = Vector3.one;

            if (this.Origin != null) {
                this.dummyObj.transform.position = this.Origin.transform.position;
            } else {
                this.dummyObj.transform.position = this.Dummy.transform.position;
            }


            this.Target = this.dummyObj.GetComponent<Button>();

            // The listener is added only when the clone has a Button and a check is given; the
            // real onClick fires only when the check returns true and Origin is set.
            if (this.Target != null && _targetAction != null) {
                this.Target.onClick.AddListener(() => {
                    if (_targetAction() && this.Origin != null) {
                        this.Origin.onClick.Invoke();
                    }
                });
            }

            // The dummy starts hidden until a Show call activates it.
            this.dummyObj.SetActive(false);
        }

        public Vector2 ShowDummy() {

            // The position is copied again on each call so the dummy follows the source if it
            // moved; the returned world position drops z.
            if (this.Origin != null) {
                this.dummyObj.transform.position = this.Origin.transform.position;
            } else {
                this.dummyObj.transform.position = this.Dummy.transform.position;
            }

            this.dummyObj.SetActive(true);
            return this.dummyObj.transform.position;
        }

        /// <summary>
        /// Unlike ShowDummy, this needs Origin and a RectTransform on both objects, and it also
        /// copies Origin's sizeDelta.
        /// </summary>
        public Vector2 ShowDummyWithSize() {
            this.dummyObj.transform.position = this.Origin.transform.position;
            this.dummyObj.GetComponent<RectTransform>().sizeDelta = this.Origin.GetComponent<RectTransform>().sizeDelta;
            this.dummyObj.SetActive(true);
            return this.dummyObj.transform.position;
        }

        /// <summary>
        /// After this call, PrepareDummy must run again before any Show call.
        /// </summary>
        public void ClearDummy() {
            this.dummyObj.SetActive(false);
            GameObject.Destroy(this.dummyObj);
        }
    }
}
