/*
 * Saves the car's pose for each scene in PlayerPrefs and reacts to tagged triggers. A
 * "modetrigger" shows a mode button whose texture index and tag come from the trigger's name. A
 * "carposcheck" trigger supplies another save position from its first child. The keys start with
 * the active scene name, so a scene named "City" stores "CityPosX".
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

[Serializable]
public class PosCheck_ModeMenuTrig5 : MonoBehaviour
{
    public GameObject AllPosCheckTriggers;
    public Transform PlayerCar;
    Vector3 CarPos;
    Vector3 CarRot;
    Vector3 AlternatePos;
    bool colliding;
    string LevelName;
    public GameObject ModeMenuButt;
    public Renderer ModeMenuButtRend;
    public Texture[] ButtonTextures;

    public virtual void Start() => LevelName = SceneManager.GetActiveScene().name;

    public virtual void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.tag == "carposcheck")
        {
            colliding = true;
            AlternatePos = collision.transform.GetChild(0).position;
        }
        else if (collision.gameObject.tag == "modetrigger")
        {
            ModeMenuButt.SetActive(true);
            // The trigger's name must parse as an integer within ButtonTextures, or this throws.
            ModeMenuButtRend.material.mainTexture = ButtonTextures[int.Parse(collision.gameObject.name)];
            ModeMenuButt.tag = collision.gameObject.name;
        }
    }

    public virtual void OnTriggerExit(Collider collision)
    {
        if (collision.gameObject.tag == "modetrigger" && ModeMenuButt) ModeMenuButt.SetActive(false);
        else if (collision.gameObject.tag == "carposcheck") colliding = false;
    }

    public virtual void SetPosAndRot()
    {
        // Inside a carposcheck trigger the saved position is the trigger child's, while the
        // rotation is still the car's.
        if (!colliding)
            CarPos = PlayerCar.position;
        else if (colliding)
            CarPos = AlternatePos;

        PlayerPrefs.SetFloat(LevelName + "PosX", CarPos.x); //X
        PlayerPrefs.SetFloat(LevelName + "PosY", CarPos.y); //Y
        PlayerPrefs.SetFloat(LevelName + "PosZ", CarPos.z); //Z

        CarRot = PlayerCar.rotation.eulerAngles;
        PlayerPrefs.SetFloat(LevelName + "RotX", CarRot.x);
        PlayerPrefs.SetFloat(LevelName + "RotY", CarRot.y);
        PlayerPrefs.SetFloat(LevelName + "RotZ", CarRot.z);

        PlayerPrefs.Save();
    }
}
