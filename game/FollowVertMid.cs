/*
 * Builds two waypoint arrays once at Start from the vertices of the mesh on trck. For each pair of
 * consecutive vertices it stores a point halfway along the pair in the left array and a point
 * three quarters along in the right array, both shifted by _Set_Pos. PathFollower reads these
 * arrays to steer.
 */
using UnityEngine;

public class FollowVertMid : MonoBehaviour {

    public Vector3 _Set_Pos;
    public Transform trck;

    Mesh track;
    Vector3[] verts;
    Vector3[] count1;
    Vector3[] count2;
    int _Current_Way_P;

    /// <summary>
    /// Write index into both waypoint arrays, starting at the field default of zero and staying one
    /// behind _Current_Way_P.
    /// </summary>
    int _wpStore;

    [HideInInspector]
    public Vector3[] _WpointsLeft;
    [HideInInspector]
    public Vector3[] _WpointsRight;

    bool _tempBool;

    Transform temp_Transfrom;
    Quaternion rotation;
    public GameObject wp;

    Vector3 offset;
    public Vector3 switch_Path_L_R;


    // Use this for initialization
    void Start() {
        _Current_Way_P = 0;

        track = trck.GetComponent<MeshFilter>().mesh;
        verts = track.vertices;
        Debug.Log(track.vertexCount);
        count1 = new Vector3[track.vertexCount];
        
        
        for (int i = 0; i < track.vertexCount; i++)
        {
            
            count1[i] = verts[i];

        }
        
        Debug.Log("Count1 is = " + count1.Length);
        _tempBool = true;
        _WpointsLeft = new Vector3[track.vertexCount];
        _WpointsRight = new Vector3[track.vertexCount];

        if (_tempBool)
        {
            // _Current_Way_P is incremented before use, so the first pair is vertices 1 and 2, and
            // the loop stops when no vertex follows. With 10 vertices, entries 0 to 7 are filled
            // and the last two stay Vector3.zero.
            while (_Current_Way_P < track.vertexCount)
            {
                
                
                _Current_Way_P++;
                if (_Current_Way_P + 1 >= track.vertexCount)
                {
                    break;
                }
               

                // Worked example: vertices (0,0,0) and (4,0,0) give a left point of (2,0,0) and,
                // since 2.25/3 is 0.75, a right point of (3,0,0), each before _Set_Pos is added.
                offset = (count1[_Current_Way_P + 1] - count1[_Current_Way_P]) / 2;
                   _WpointsLeft[_wpStore] = count1[_Current_Way_P] + offset + _Set_Pos;

                offset = (count1[_Current_Way_P + 1] - count1[_Current_Way_P]) * 2.25f/3;
                  _WpointsRight[_wpStore] = count1[_Current_Way_P] + offset + _Set_Pos;
                

                _wpStore++;
            }

        }
    }

    /// <summary>
    /// Returns switch_Path_L_R as set in the inspector; nothing in this class writes it.
    /// </summary>
    public Vector3 _Update_Positions()
    {
         return switch_Path_L_R;
    }
   
}
