/*
 * Turns a boss prefab instance into a display-only model. Initialize removes all but a few
 * component types from the root and from the child named Pivot, and destroys Debris objects and
 * the Pivot's Shadow children. It then puts the model in the UI sorting layer and the library
 * render layer. The Pivot's animator is exposed, disabled, for the caller to drive.
 * FindSpriteRenders fills a renderer list that the material and color helpers walk.
 */
using UnityEngine;
using UnityEngine.Rendering;
using System.Collections.Generic;

public class UIBossLibraryModel : MonoBehaviour
{
	private SortingGroup sortGroup;
    public Animator Animator { get; set; }
	public Transform Pivot { get; set; }
	private List<SpriteRenderer> spriteRenderers = new List<SpriteRenderer>();

    public void Initialize()
    {
        Component[] components = gameObject.GetComponents<Component>();
		for ( int i = 0; i < components.Length; i++ ) 
		{
			if ( components[i].GetType () != typeof ( Animator ) 
			     && components[i].GetType () != typeof ( GameObject ) 
				&& components[i].GetType () != typeof ( Transform ) 
			    && components[i].GetType () != typeof ( SortingGroup ) 
			    && components[i].GetType () != typeof ( UIBossLibraryModelPivot ) )
			{
				// Destroy takes effect at the end of the frame, so the components still exist for
				// the rest of this call.
				Destroy ( components[i] );
			}
		}

		Transform[] target = gameObject.GetComponentsInChildren<Transform> ();
		for ( int i = 0; i < target.Length; i++ )
		{
			// The prefab needs a transform named Pivot, because the next step reads Pivot's
			// components. If several share that name, the last one found is used.
			if ( target[i].name == "Pivot" )
				Pivot = target[i];
			else if(target[i].name == "Debris")
			{
				Destroy(target[i].gameObject);
			}
		}

		Animator = Pivot.GetComponent<Animator> ();

		// Animator 삭제하면 모델 곳곳에 박힌 OnAnimatorMove 로 인해 시스템 터진다.
		Animator.enabled = false;

		Component[] pivotComponents = Pivot.gameObject.GetComponents<Component>();
		
		for ( int i = 0; i < pivotComponents.Length; i++ ) 
		{
			if ( pivotComponents[i].GetType () != typeof ( Animator ) 
			     && pivotComponents[i].GetType () != typeof ( GameObject ) 
			    && pivotComponents[i].GetType () != typeof ( Transform ) 
			    && pivotComponents[i].GetType () != typeof ( SortingGroup ) 
			    && pivotComponents[i].GetType () != typeof ( UIBossLibraryModelPivot ) )
			{
				Destroy ( pivotComponents[i] );
			}
		}

		// Pivot on 그림자 삭제.
		for ( int i = 0; i < Pivot.childCount; i++ )
		{
			// Destroy is deferred, so childCount and the child indices stay stable while this loop
			// runs.
			if ( Pivot.GetChild ( i ).name == "Shadow" )
				Destroy ( Pivot.GetChild ( i ).gameObject );
		}

		sortGroup = Pivot.gameObject.GetComponent <SortingGroup>();

		// An existing SortingGroup survives the filter above and is reused; otherwise one is
		// added.
		if ( null == sortGroup )
			sortGroup = Pivot.gameObject.AddComponent<SortingGroup>();

		sortGroup.sortingLayerName = "UI";
		// Order -1 places the model behind renderers at order 0 or higher in the UI sorting layer.
		sortGroup.sortingOrder = -1;

		int layerIndex = GameHost.GameDB.LobbyLibraryLayer;
        gameObject.layer = layerIndex;
		ChangeLayer(gameObject.transform, layerIndex);
		// Gives the Pivot object the empty methods such as Attack1HitEvent and FireMissile, so
		// animation events calling those names find a receiver on that object.
		Pivot.gameObject.AddComponent<UIBossLibraryModelPivot>();
    }

	///////////////////////////////////////////////////////////////////
	private void ChangeLayer(Transform target, int layer)
	{
		// GetComponentsInChildren(true) already returns all descendants, inactive ones included,
		// and the recursion visits subtrees again. The result is every descendant set to the
		// layer.
		Transform[] childs = target.GetComponentsInChildren<Transform>(true);

		for(int i = 0; i < childs.Length; i++)
		{
			if(target == childs[i])continue;
			childs[i].gameObject.layer = layer;
			ChangeLayer(childs[i], layer);
		}
	}
	/////////////////////////////////////////////////////////////////////
    private void FindSpriteRenders(Transform target)
	{
		// Renderers from all descendants are collected. Contains stops duplicates when the
		// recursion revisits a subtree.
		Transform[] childs = target.GetComponentsInChildren<Transform>(true);
		for(int i = 0; i < childs.Length; i++)
		{
			if(target == childs[i])continue;
            
            SpriteRenderer renderer = childs[i].GetComponent<SpriteRenderer>();

            if(renderer != null)
            {
                if(!spriteRenderers.Contains(renderer))
                    spriteRenderers.Add(renderer);
            }
            else
            {
                FindSpriteRenders(childs[i]);
            }
		}
	}

    private void ChangeBeastMaterial(Material mat)
    {
        for(int i = 0 ; i < spriteRenderers.Count ; i++)
        {
            // Objects named BottomShadow keep their own material.
            if(spriteRenderers[i].gameObject.name != "BottomShadow")
            {
                // sharedMaterial swaps the material asset reference without creating a
                // per-renderer copy.
                spriteRenderers[i].sharedMaterial = mat;
            }
        }
    }

    private void SetSpriteColor(Color _color)
    {
        for(int i = 0 ; i < spriteRenderers.Count ; i++)
        {
            spriteRenderers[i].color = _color;
        }
    }

	/////////////////////////////////////////////////////////////////////
}
