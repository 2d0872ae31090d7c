/*
 * Sets up the player's vehicle from the static SELECTED_TRUCK chosen in the selection menu. Start
 * maps 0 to 4 onto one of three models, enabling one and destroying the other two. Selections 0, 2
 * and 4 all use p3 and differ only by the texture set on the material taken from mesh.
 */
using UnityEngine;

public class TruckSwitchManager : MonoBehaviour {

    public static int SELECTED_TRUCK = 0;

    public GameObject p1, p2, p3, p4;

    public Texture[] texture;
    public Material P3Material;
    public GameObject mesh;

    void Awake()
    {
        // Renderer.material gives this renderer its own material instance, so texture changes here
        // do not affect other objects sharing the asset.
        P3Material = mesh.GetComponent<Renderer>().material;
    }

    // Use this for initialization
    void Start()
    {
        switchManager(SELECTED_TRUCK);
    }
    
    public void switchManager(int truckNumber)
    {
        // Numbers outside 0 to 4 match no case, leaving all three models as they are.
        switch(truckNumber)
        {
            case 0:
                PlayerOne();
                break;
            case 1:
                PlayerTwo();
                break;
            case 2:
                PlayerThree();
                break;
            case 3:
                PlayerFour();
                break;
            case 4:
                PlayerFive();
                break;
        }
    }
    void PlayerOne()
    {
        Debug.Log("3");
            p3.SetActive(true);
            P3Material.mainTexture = texture[0];
            Destroy(p1.gameObject);
            Destroy(p2.gameObject);
    }
   void PlayerTwo()
    {
        Debug.Log("1");
        p1.SetActive(true);
        Destroy(p2.gameObject);
        Destroy(p3.gameObject);
    }
    void PlayerThree()
    {
            Debug.Log("4");
            p3.SetActive(true);
            P3Material.mainTexture = texture[1];
            Destroy(p1.gameObject);
            Destroy(p2.gameObject);
    }
    void PlayerFour()
    {
        Debug.Log("2");
        p2.SetActive(true);
        Destroy(p1.gameObject);
        Destroy(p3.gameObject);
    }
    void PlayerFive()
    {
        Debug.Log("5");
        p3.SetActive(true);
        P3Material.mainTexture = texture[2];
        Destroy(p1.gameObject);
        Destroy(p2.gameObject);
    }
}
