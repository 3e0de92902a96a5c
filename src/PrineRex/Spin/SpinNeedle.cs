/*
 * Makes the needle flick as the wheel's pegs pass under it, and plays a tick each time the needle
 * drops back. Every frame it reads the wheel's angle and works out how far past a peg the wheel is
 * within each 60° slot. It then eases the needle toward a matching deflection, fast while
 * deflecting and slowly on return.
 */
using PrineRex.Audio;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;
using  strange.extensions.mediation.impl;

namespace PrineRex.Spin
{
    public class SpinNeedle : View
    {
        [Inject]
        private AudioClipsConfig audioClipsConfig;
        [Inject]
        private AudioPlayerModel audioPlayerModel;

        [SerializeField]
        private Transform spinWheel;

        [SerializeField]
        private float lerpStrength = 5;

        [SerializeField]
        private float rotationStrength = 2;

        [SerializeField]
        private float wheelRotationThreshold = 10;

        [SerializeField]
        private float angleOffset = 5;

        private bool needleAngleLocked = true;

        private void Update()
        {
            float zRotation = spinWheel.localRotation.eulerAngles.z;
            // Example: a z of 58 with offset 5 gives 3, which is within the threshold of 10, so
            // the target is 6° and the needle turns to -6. A z of 52 gives 57 and a target of 0.
            float angleDiff = (zRotation + angleOffset) % 60;
            float angleToReach = angleDiff > wheelRotationThreshold ? 0 : angleDiff * rotationStrength;
            float lerpValue = Time.deltaTime * (angleToReach > 0 ? 55 : lerpStrength);
            transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(0, 0, -angleToReach),
                lerpValue);

            if (angleToReach == 0)
            {
                if (!needleAngleLocked)
                {
                    audioPlayerModel.PlaySfx(audioClipsConfig.spinTick);
                }
                needleAngleLocked = true;
            }
            else
            {
                needleAngleLocked = false;
            }
        }
    }
}
