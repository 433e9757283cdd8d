/*
 * Keeps the equipped uniform's animator controller on this Animator. The uniform's name is stored
 * under UniformEquipped in ObscuredPrefs, together with a separate unlock flag for each uniform.
 * Awake restores the saved uniform. equipUniform saves the new name and starts a coroutine that
 * destroys the previous clone, waits for unused assets to unload, and then instantiates the new
 * controller from Resources/Uniforms.
 */
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class Uniform : MonoBehaviour
{    
    public Animator animator;

    private RuntimeAnimatorController uniformInstance;
    private Coroutine loading;

    void Awake()
    {
        if (ObscuredPrefs.HasKey("UniformEquipped"))
        {
            uniformInstance = (RuntimeAnimatorController)Instantiate(Resources.Load("Uniforms/" + ObscuredPrefs.GetString("UniformEquipped")));
            animator.runtimeAnimatorController = uniformInstance;
        }
    }

    public void unlockUniform(string uniformName)
    {
        // Unlocking stores the int 1 under the uniform name followed by " Unlocked".
        ObscuredPrefs.SetInt(uniformName + " Unlocked", 1);
    }

    public void equipUniform(string uniformName)
    {
        // A load still waiting is stopped, so it can't show its older uniform after this one.
        if (loading != null)
        {
            StopCoroutine(loading);
        }
        loading = StartCoroutine(LoadNewUniform(uniformName));
        ObscuredPrefs.SetString("UniformEquipped", uniformName);
    }

    IEnumerator LoadNewUniform(string uniformName)
    {
        // There is nothing to free on the first equip when Awake found no saved uniform.
        if (uniformInstance != null)
        {
            Destroy(uniformInstance);
            yield return Resources.UnloadUnusedAssets();
        }    
        
        uniformInstance = (RuntimeAnimatorController)Instantiate(Resources.Load("Uniforms/" + uniformName));
        animator.runtimeAnimatorController = uniformInstance;
    }
}
