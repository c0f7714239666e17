using UnityEngine;


    public class LoadingScreenManager : MonoBehaviour {

        public Animator loadingAnimationController;
        public Animator cautionAnimationController;
        public Animator startAnimationController;

        public void FinishedLoading()
        {
            loadingAnimationController.SetBool("finishedLoading", true);
            cautionAnimationController.SetBool("appLoaded", true);
        }
        void Update()
        {
            if (cautionAnimationController && cautionAnimationController.GetBool("continuePressed"))
            {
                ContinuePressed();
            }
        }

        public void ContinuePressed()
        {
            cautionAnimationController.SetBool("continuePressed", true);

            // The caution object is destroyed only once its fade-out state is playing. The animator
            // takes up the flag on a later frame, so Update calls this again until it does.
            if (cautionAnimationController.GetCurrentAnimatorStateInfo(0).IsName("Anim_Continue_Fade_Out"))
            {
                Destroy(cautionAnimationController.gameObject);

                startAnimationController.SetBool("continuePressed", true);

            }



        }
    }
