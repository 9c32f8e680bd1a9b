/*
 * Stores the NPC, blocks interaction, starts the auto walk, and fades music and ambience to
 * silence over 4 seconds. On arrival it starts the kill sequence for that NPC's actor id and stops
 * camera following.
 */
using UnityEngine;

public class Kill : MonoBehaviour
{
    private GameObject npcToKill;
    
    public void KillNPC(GameObject npc)
    {
        // Kept in a field because the arrival callback takes no arguments.
        npcToKill = npc;
        Debug.Log("Should kill npc");
        Interactor interactor = GetComponent<Interactor>();
        interactor.canInteract = false;

        AutoMovement autoMovement = GetComponent<AutoMovement>();
        autoMovement.OnTargetReached += OnReachLightSwitch;
        autoMovement.Execute();
        
        Game.AudioController.SetBgmMusicVolume(0.0f, 4.0f);
        Game.AudioController.SetAmbientSoundVolume(0.0f, 4.0f);
    }

    private void OnReachLightSwitch()
    {
        Debug.Log("Reached light switch!");
        Game.GameController.PlayKillSequence(npcToKill.GetComponent<NPCBehaviour>().ActorId);
        GetComponent<CameraFollow>().enabled = false;
    }
}
