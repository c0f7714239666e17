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
        public void ContinuePressed()
        {
            cautionAnimationController.SetBool("continuePressed", true);

            // The caution object is destroyed only once its fade-out state is playing, so a press
            // made earlier only sets the flag.
            if (cautionAnimationController.GetCurrentAnimatorStateInfo(0).IsName("Anim_Continue_Fade_Out"))
            {
                Destroy(cautionAnimationController.gameObject);

                startAnimationController.SetBool("continuePressed", true);

            }



        }
    }
