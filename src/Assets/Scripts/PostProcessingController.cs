/*
 * Scales post-processing with the player's distance from PlayerController.transpassedCoordinate.
 * Each frame it passes that distance to UpdatePostProcessing. That method sets bloom dirt, grain,
 * lens distortion and vignette in proportion to the distance and sets focus distance inversely.
 * The effects keep their last values while the coordinate is zero or the player is at maxDistance
 * or beyond.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class PostProcessingController : MonoBehaviour
{

    PostProcessVolume ppv;

    Bloom bloom;
    Grain grain;
    ColorGrading colorGrading;
    LensDistortion lensDistortion;
    Vignette vignette;
    DepthOfField depthOfField;

    PlayerController playerController;
    [SerializeField] float maxDistance;

    private List<float> originalValues;
    

    void Start()
    {
        ppv = GetComponent<PostProcessVolume>();

        // These settings must exist in the profile, because UpdatePostProcessing writes to them
        // without checks.
        ppv.profile.TryGetSettings<Bloom>(out bloom);
        ppv.profile.TryGetSettings<Grain>(out grain);
        ppv.profile.TryGetSettings<ColorGrading>(out colorGrading);
        ppv.profile.TryGetSettings<Vignette>(out vignette);
        ppv.profile.TryGetSettings<DepthOfField>(out depthOfField);
        ppv.profile.TryGetSettings<LensDistortion>(out lensDistortion);

        playerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();

    }

    void Update()
    {
        UpdatePostProcessing(Vector3.Distance(playerController.transpassedCoordinate, playerController.transform.position));
    }

    public void UpdatePostProcessing(float distance) {
        // Vector3.zero counts as no coordinate set.
        if (playerController.transpassedCoordinate != Vector3.zero && distance < maxDistance)
        {
            // Example: with maxDistance 10 and distance 5, dirt is 15, grain 0.5, distortion 20
            // and vignette 0.35.
            bloom.dirtIntensity.value = 30 * distance / maxDistance;
            grain.intensity.value = 1 * distance / maxDistance;
            lensDistortion.intensity.value = 40 * distance / maxDistance;
            vignette.intensity.value = 0.7f * distance / maxDistance;
            // Focus is maxDistance/distance when that ratio is at most 10, so 5 of 10 gives 2. A
            // very close or zero distance sets focus to 10.
            if (maxDistance / distance <= 10f && distance != 0) {
                depthOfField.focusDistance.value = maxDistance / distance;
            }
            else {
                depthOfField.focusDistance.value = 10;
            }
        }
    }
}
