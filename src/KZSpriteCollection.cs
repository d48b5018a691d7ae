/*
 * Keeps one static, ordered list of sprites and draws it in batches that share a material, unless
 * a loading overlay is set. Callers register sprites at the end with AddSprite or at the front
 * with InsertSprite. Each frame they call AdjustResolution, then render, then SetScreenResolution,
 * so a screen size change is reported once.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class KZSpriteCollection
{
	private KZSpriteCollection()
    {
	}
	
	private static List<KZSprite> m_lstSprites = new List<KZSprite>();
	
	private static int count;
	
	private static int m_nPrevScreenWidth = 0;
	private static int m_nPrevScreenHeight = 0;
	
	private static Material m_MaterialBuffer = null;
	
	public static KZSprite OverlayBackground = null;
	public static KZSprite OverlayGears = null;
	public static KZSprite OverlayLoadingBar = null;
	
	public static void AdjustResolution()
	{
		//if the size changes then rebounds the UI
		if ( m_nPrevScreenWidth != Screen.width || m_nPrevScreenHeight != Screen.height )
		{
			//Get the HUD and if found trigger the CHange event
			MuckwarsHUD HUD = Camera.main.GetComponent<MuckwarsHUD>();
			
			if ( HUD != null )
			{
				HUD.ResolutionChanged();
			}
		}
	}
	
	/// <summary>
	/// Stores the size that AdjustResolution compares against; without this call, the change
	/// handler would fire every frame.
	/// </summary>
	public static void SetScreenResolution()
	{
		m_nPrevScreenWidth = Screen.width;
		m_nPrevScreenHeight = Screen.height;
	}
	
	public static bool Contains( KZSprite sp )
	{
		return m_lstSprites.Contains( sp );
	}
	
	/// <summary>
	/// Forces a garbage collection, then forgets the batch material and every registered sprite.
	/// </summary>
	public static void Clear()
	{
		GC.Collect( 50, GCCollectionMode.Forced );
		m_MaterialBuffer = null;
		m_lstSprites.Clear();
	}
	
	public static void AddSprite( KZSprite sprt )
	{
		m_lstSprites.Add( sprt );
	}
	
	public static void InsertSprite( KZSprite sprt )
	{
		m_lstSprites.Insert( 0, sprt );
	}
	
	public static void InsertSprite( int index, KZSprite sprt )
	{
		m_lstSprites.Insert( index, sprt );
	}
	
	public static void RemoveSprite( KZSprite sprt )
	{
		m_lstSprites.Remove( sprt );
	}
	
	public static void RenderSprites()
	{		
		// Pre Loading
		if ( OverlayBackground != null )
		{
			// Each loading overlay is drawn alone in its own quad batch, and if any overlay is
			// set, the list below is skipped.
			OverlayBackground.UseMaterial();
			
			KZSprite.BeginQuad();
			
			OverlayBackground.Render();
			
			KZSprite.EndQuad();
		}
		
		if ( OverlayGears != null )
		{
			OverlayGears.UseMaterial();
			
			KZSprite.BeginQuad();
			
			OverlayGears.Render();
			
			KZSprite.EndQuad();
		}
		
		if ( OverlayLoadingBar != null )
		{
			OverlayLoadingBar.UseMaterial();
			
			KZSprite.BeginQuad();
			
			OverlayLoadingBar.Render();
			
			KZSprite.EndQuad();
		}
		
		//if in pre loading do not render the rest
		if ( ( OverlayLoadingBar != null ) || ( OverlayGears != null ) || ( OverlayBackground != null ) )
			return;
		
		m_MaterialBuffer = null;
		
		//render the rest
		count = m_lstSprites.Count;
		
		// Walks from the last index down to 0. A batch opens whenever a sprite's material differs
		// from the previous one, and it closes when the next sprite's material differs or the list
		// ends. For [A, B] on one material and C on another, C opens and closes a batch, then B
		// opens one, A joins it, and the batch closes at index 0.
		for ( int i = count - 1; i >= 0; --i )
		{
			//if the next sprite has a diffrent material than start a new quad
			if ( m_lstSprites[i].RenderMaterial != m_MaterialBuffer )
			{
				m_MaterialBuffer = m_lstSprites[i].RenderMaterial;
				
				m_lstSprites[i].UseMaterial();
				
				KZSprite.BeginQuad();
			}
			
			m_lstSprites[i].Render();
			
			//if this is the last of this kind
			if ( ( i - 1 ) >= 0 && ( m_lstSprites[i - 1].RenderMaterial != m_MaterialBuffer ) )
			{
				KZSprite.EndQuad();
			}
			else if ( ( i - 1 ) < 0 )
			{
				KZSprite.EndQuad();
			}
		}		
	}
}
