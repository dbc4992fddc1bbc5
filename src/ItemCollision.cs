/*
 * Tints the outline of a placement preview with one color while nothing overlaps it and another
 * while something does. Trigger enter and exit events adjust a shared overlap count, and Update
 * turns that count into isColliding and the outline color each frame. shouldCollide decides
 * whether the trigger collider is switched on at all. Only objects flagged isGhost count overlaps
 * or get recolored.
 */
using UnityEngine;

public class ItemCollision : MonoBehaviour {

public bool isGhost;

public bool isColliding=false;
/// <summary>
/// Number of trigger overlaps currently inside this collider, where zero means the spot is free; it
/// is raised by OnTriggerEnter and lowered by OnTriggerExit, both only for ghosts.
/// </summary>
public int collisionCount = 0;
public bool shouldCollide;
public GameObject isCollidingWith;

public Color canPlaceColor;
public Color cantPlaceColor;

//This is for the ITEM that has the rendering, usually this is the parent object
public GameObject itemWithRenderer;

void Start () 
	{
		// The collider starts off, so no overlaps are counted until shouldCollide turns it on in
		// Update.
		transform.GetComponent<Collider>().enabled = false;

		// With nothing assigned, the renderer is looked up on this object itself.
		if(itemWithRenderer == null)
		{
			itemWithRenderer = this.gameObject;
		}
	}

	void Update () 
	{

if(isGhost==true)
	{
		// Example: one overlapping object gives a count of 1, so the else branch sets isColliding
		// and cantPlaceColor; once it leaves, the count is back to 0 and canPlaceColor returns.
		if(collisionCount == 0)
		{
			isColliding = false;
			// Renderer.materials hands back this renderer's own material instances, so recoloring
			// them changes only this object; each branch below matches one exact material count,
			// from one to five, and sets the outline color on every slot.
			Material[] materials = itemWithRenderer.GetComponent<Renderer>().materials;

			if(materials.Length == 1)
				{
					materials[0].SetColor("_OutlineColor", canPlaceColor);
				}

			if(materials.Length == 2)
				{
					materials[0].SetColor("_OutlineColor", canPlaceColor);
					materials[1].SetColor("_OutlineColor", canPlaceColor);
				}

			if(materials.Length == 3)
				{
					materials[0].SetColor("_OutlineColor", canPlaceColor);
					materials[1].SetColor("_OutlineColor", canPlaceColor);
					materials[2].SetColor("_OutlineColor", canPlaceColor);
				}

			if(materials.Length == 4)
				{
					materials[0].SetColor("_OutlineColor", canPlaceColor);
					materials[1].SetColor("_OutlineColor", canPlaceColor);
					materials[2].SetColor("_OutlineColor", canPlaceColor);
					materials[3].SetColor("_OutlineColor", canPlaceColor);
				}	

			if(materials.Length == 5)
				{
					materials[0].SetColor("_OutlineColor", canPlaceColor);
					materials[1].SetColor("_OutlineColor", canPlaceColor);
					materials[2].SetColor("_OutlineColor", canPlaceColor);
					materials[3].SetColor("_OutlineColor", canPlaceColor);
					materials[4].SetColor("_OutlineColor", canPlaceColor);
				}	




		}
		else
		{
			isColliding = true;
			Material[] materials = itemWithRenderer.GetComponent<Renderer>().materials;

			if(materials.Length == 1)
				{
					materials[0].SetColor("_OutlineColor", cantPlaceColor);
				}

			if(materials.Length == 2)
				{
					materials[0].SetColor("_OutlineColor", cantPlaceColor);
					materials[1].SetColor("_OutlineColor", cantPlaceColor);
				}

			if(materials.Length == 3)
				{
					materials[0].SetColor("_OutlineColor", cantPlaceColor);
					materials[1].SetColor("_OutlineColor", cantPlaceColor);
					materials[2].SetColor("_OutlineColor", cantPlaceColor);
				}

			if(materials.Length == 4)
				{
					materials[0].SetColor("_OutlineColor", cantPlaceColor);
					materials[1].SetColor("_OutlineColor", cantPlaceColor);
					materials[2].SetColor("_OutlineColor", cantPlaceColor);
					materials[3].SetColor("_OutlineColor", cantPlaceColor);
				}	

			if(materials.Length == 5)
				{
					materials[0].SetColor("_OutlineColor", cantPlaceColor);
					materials[1].SetColor("_OutlineColor", cantPlaceColor);
					materials[2].SetColor("_OutlineColor", cantPlaceColor);
					materials[3].SetColor("_OutlineColor", cantPlaceColor);
					materials[4].SetColor("_OutlineColor", cantPlaceColor);
				}	



		}
	}
		// This runs for ghosts and non-ghosts alike, after the color step, so a change to
		// shouldCollide shows in the outline on the next frame.
		if (shouldCollide == true)
		{
			transform.GetComponent<Collider>().enabled = true;
		}
		else
		{
			// Zeroing the count while the collider is off means counting starts again from no
			// overlaps the next time it is enabled.
			transform.GetComponent<Collider>().enabled = false;
			collisionCount = 0;
		}
	}

	void OnTriggerEnter(Collider other) {
		if (isGhost)
		{
		collisionCount++;
		}
	}
	void OnTriggerExit(Collider other) {
		if (isGhost)
		{
		collisionCount--;
		}
	}

}
