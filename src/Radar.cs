/*
 * Draws a radar in OnGUI: a background square 14% of the screen width wide, centred on mapCenter,
 * then the player marker, then a blip for each object tagged tagFilter that is within maxDist of
 * centerObject. Each blip is placed by its distance and bearing, turned by centerObject's yaw and
 * scaled by mapScale.
 */
using UnityEngine;
public class Radar : MonoBehaviour {

    public Texture blip;
    public Texture radarBG;
    public Texture playerTexture;
    public Transform centerObject;
    public float mapScale = 0.3f;
     /// <summary>
     /// Set in Start, as the engine lets no field initializer read Screen.width. Both
     /// coordinates use the width, which places the centre near the top-right corner in GUI space.
     /// </summary>
     Vector2 mapCenter;

    public string tagFilter = "enemy";
    public float maxDist = 200;

    void Start()
    {
        mapCenter = new Vector2(Screen.width * 0.92f, Screen.width * 0.08f);
    }

    void OnGUI()
    {
        GUI.DrawTexture(new Rect(mapCenter.x - (Screen.width * 0.14f) / 2,
                                mapCenter.y - (Screen.width * 0.14f) / 2,
                                Screen.width * 0.14f,
                                Screen.width * 0.14f),
                        radarBG);


        // This rect has its top-left corner at mapCenter, so the marker sits just below and right
        // of the centre.
        GUI.DrawTexture(new Rect(mapCenter.x,
                                mapCenter.y,
                                Screen.width * 0.01f,
                                Screen.width * 0.01f),
                        playerTexture);
        DrawBlipsFor(tagFilter);
    }
    void DrawBlipsFor(string tagName)
    {
        GameObject[] gos = GameObject.FindGameObjectsWithTag(tagName);

        foreach ( GameObject go in gos )
        {
            drawBlip(go, blip);
        }
    }
    void drawBlip(GameObject go, Texture aTexture)
    {
        Vector3 objPos = centerObject.position;
        Vector3 blipPos = go.transform.position;

        float distToObj = Vector3.Distance(objPos, blipPos);
        float deltay = objPos.x - blipPos.x;
        float deltax = objPos.z - blipPos.z;

        // The bearing uses x and z only, so height is ignored; taking off 270 and the yaw turns
        // the blips with centerObject's heading.
        float angleToObj = Mathf.Atan2(deltay, deltax) * Mathf.Rad2Deg - 270 - centerObject.eulerAngles.y;

        float x = (distToObj * Mathf.Cos(angleToObj * Mathf.Deg2Rad));
        float y = (distToObj * Mathf.Sin(angleToObj * Mathf.Deg2Rad));


        // E.g. an enemy 100 units away lands 30 px from the centre at scale 0.3, and one at
        // maxDist 200 lands 60 px away.
        x *= mapScale;
        y *= mapScale;


        // The position is computed first; objects beyond maxDist are simply not drawn.
        if (distToObj <= maxDist)
        {
            GUI.DrawTexture(new Rect(mapCenter.x + x,
                                     mapCenter.y + y,
                                    Screen.width * 0.009f,
                                     Screen.width * 0.009f),
                             aTexture);
        }
    }
}
