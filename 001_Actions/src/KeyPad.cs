/*
 * Runs a four-digit combination lock made of child buttons. A click, ray-tested against the
 * children, moves the selected position (green), increments its digit (yellow) or checks the code
 * (red), and a matching code sets a PlayMaker global flag. Digits and cursor are redrawn on sprite
 * fonts and saved to the profile after every change, then restored in Start.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public class KeyPad : MonoBehaviour 
{
    public string currentKey = "1235";
    public string needKey = "1234";
    public int currentIdx = 0;
    public exSprite pointer;
    public exSpriteFont[] fontParts;
	// Use this for initialization
	void Start () 
    {
        Restore();
		UpdateVisual();
	}
	
    void Check()
    {
        if(currentKey == needKey)
        {
            Finish();   
        }
    }

    void Finish()
    {
        FsmBool hallOpened = FsmVariables.GlobalVariables.GetFsmBool("dancing_hall_opened");
        hallOpened.Value = true; 
    }

	// Update is called once per frame
	void Update () 
    {
        if(Input.GetMouseButtonDown(0))
        {          
            
            GameObject hit = HitTest();
            if (hit != null)
            {
                if (hit.name == "red")
                    Check();
                else if (hit.name == "green")
                {
                    currentIdx++;
                    // The cursor cycles through positions 0 to 3.
                    currentIdx %= 4;
                    UpdateVisual();
					Store();
                }
                else if (hit.name == "yellow")
                {
                    int digit = int.Parse(currentKey[currentIdx].ToString());
                    digit++;
                    // Digits cycle from 1 to 9 and skip 0: 9 becomes 10, then 0, then 1.
                    digit %= 10;
                    if (digit == 0) digit++;
                    currentKey = currentKey.Substring(0, currentIdx) + digit.ToString() + currentKey.Substring(currentIdx + 1);
                    UpdateVisual();
					Store();
                }
            }
        }
	}

    /// <summary>
    /// Casts from the mouse's world point at z = -100 straight along +z for 200 units; only
    /// colliders whose direct parent is this object count, and the caller tells them apart by name.
    /// </summary>
    GameObject HitTest()
    {
        Vector3 origin = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        origin.z = -100f;
        Vector3 dir = new Vector3(0f, 0f, 200f);
        RaycastHit hitInfo;
        if (Physics.Raycast(origin, dir, out hitInfo))
        {
            if (hitInfo.collider.transform.parent == this.transform)
                return hitInfo.collider.gameObject;
        }
        return null;
    }

    void UpdateVisual()
    {
        for (int i = 0; i < 4; i++)
        {
            fontParts[i].text = currentKey[i].ToString();
            fontParts[i].Commit();
        }

        // Slides the pointer horizontally under the selected digit over 0.3 s.
        Vector3 target = new Vector3(fontParts[currentIdx].transform.position.x,
            pointer.transform.position.y,
            pointer.transform.position.z);
        iTween.MoveTo(pointer.gameObject, iTween.Hash("time", 0.3f,
            "position", target));
    }

	void Store()
	{
		// Saved as comma-separated digits followed by the cursor, e.g. key 1235 with cursor 2
		// becomes "1,2,3,5,2".
		string key = Services.SaveLoad.CurrentProfile.CurrentLevel + "." + this.name + ".KeyPad";
		string val = string.Empty;
		for(int i = 0; i < currentKey.Length; i++)
		{
			val += currentKey[i].ToString() + ",";	
		}
		val += currentIdx.ToString();
		Services.SaveLoad.CurrentProfile.Hash[key] = val;
	}
	
	void Restore()
	{
		string key = Services.SaveLoad.CurrentProfile.CurrentLevel + "." + this.name + ".KeyPad";
		object val = Services.SaveLoad.CurrentProfile.Hash[key];
        if(val != null)
        {
            // Reads exactly four digit fields and takes the cursor from field 4, the layout Store
            // writes for a four-digit key.
            string[] fields = ((string)val).Split(',');
            currentKey = string.Empty;
            for(int i = 0; i < 4; i++)
            {
                currentKey += fields[i];
            }
            currentIdx = int.Parse(fields[4]);
        }
	}
}
