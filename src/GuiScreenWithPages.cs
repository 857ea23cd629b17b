/*
 * Shows one page from an array of GameObjects at a time and toggles the previous/next buttons;
 * enabling the component shows startIndex, and the navigation methods step through pages, wrapping
 * round when loopPageNavigation is set.
 */
using UnityEngine;

public class GuiScreenWithPages : MonoBehaviour_CustomBase {
	public int startIndex = 0;
	protected int currentPageIndex;
	public GameObject[] pages = null;
	public GameObject previousPageButton = null;
	public GameObject nextPageButton = null;
	public bool loopPageNavigation = true;

	#region Events
	public delegate void OnScreenDispose();
	public event OnScreenDispose onScreenDispose;
	public void ScreenDispose() {
		if( onScreenDispose != null ) {
			onScreenDispose();
		}
	}
	#endregion

	protected virtual void OnEnable() {
		if( pages != null && pages.Length > 0 ) {
			DisplayPage( startIndex );
		}
	}

	public void GoToPreviousPage() {
		if( loopPageNavigation || currentPageIndex > 0 ) {
			// Adding pages.Length keeps the operand non-negative before the modulo: from page 0 of
			// 4, (0 - 1 + 4) % 4 = 3.
			DisplayPage( (currentPageIndex - 1 + pages.Length) % pages.Length );
		}
	}

	public void GoToNextPage() {
		if( loopPageNavigation || currentPageIndex < pages.Length - 1 ) {
			DisplayPage( (currentPageIndex + 1 + pages.Length) % pages.Length );
		}
	}

	protected void DisplayPage(int numberOfPage) {
		// Out-of-range indices, including a startIndex past the array, only log a warning and
		// leave the current page as it was.
		if( 0 <= numberOfPage && numberOfPage < pages.Length ) {
			currentPageIndex = numberOfPage;
			for( int i = 0; i < pages.Length; i++ ) {
				if( pages[i] != null ) {
					pages[i].SetActive(i == currentPageIndex);
				}
			}
			if( previousPageButton != null ) {
				previousPageButton.gameObject.SetActive( loopPageNavigation || numberOfPage > 0 );
			}
			if( nextPageButton != null ) {
				nextPageButton.gameObject.SetActive( loopPageNavigation || numberOfPage < pages.Length - 1 );
			}
		} else {
			Debug.LogWarning( "Trying to display page " + numberOfPage + " but there are only " + pages.Length + " pages." );
		}
	}
}
