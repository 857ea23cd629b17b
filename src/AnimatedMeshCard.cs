/*
 * Builds and animates a card as two quads: a front mesh textured from a card atlas, and a back
 * mesh facing the other way. SetCardLogic stores the card and rebuilds both meshes. The card's
 * value picks one of two front materials and a column, its color picks a row, and the back uses
 * the backUv corners on cardMaterialBack. Movement goes through TweenPosition and TweenRotation,
 * each restarted from its start pose on every call. Animate reparents first, so the local poses
 * are read under the new parent.
 */
using UnityEngine;

public class AnimatedMeshCard : MonoBehaviour_CustomBase {
	public const float cardBridgeWidth = 56f;
	public const float cardPokerWidth = 62f;
	public const float cardHeight = 88f;
	public CardLogic cardLogic { get; protected set; }
	public TweenPosition tweenPosition;
	public TweenRotation tweenRotation;
	public Vector3 positionFrom;
	public Vector3 positionTo;
	public Vector3 eulerAnglesFrom;
	public Vector3 eulerAnglesTo;
	public PermaLerpTo permaLerpTo;
	public Material cardMaterial1;
	protected static Material cardMaterial1Changeable;
	public Material cardMaterial2;
	protected static Material cardMaterial2Changeable;
	public Material cardMaterialBack;
	public MeshRenderer cardFrontMeshRenderer;
	public MeshFilter cardFrontMeshFilter;
	public MeshRenderer cardBackMeshRenderer;
	public MeshFilter cardBackMeshFilter;
	/// <summary>
	/// Corner UVs for the back face: top vertices take backUvTopLeft.y and bottom vertices take
	/// backUvBottomRight.y.
	/// </summary>
	protected Vector2 backUvTopLeft = Vector2.zero;
	protected Vector2 backUvBottomRight = Vector2.one;

	public void SetCardLogic(CardLogic newCardLogic, bool revealed = false) {
		cardLogic = newCardLogic;
		AdaptMeshToCardLogic();
	}

	/// <summary>
	/// Reparents before animating, so the from and to Transforms' local positions and angles are
	/// applied as local values under the new parent.
	/// </summary>
	public void Animate(Transform parent, float delay = 0, float duration = 1f, Transform from = null, Transform to = null) {
		_transform.parent = parent;
		AnimateWithoutParenting(delay, duration, from, to);
	}

	public void AnimateWithoutParenting(float delay = 0, float duration = 1f, Transform from = null, Transform to = null) {
		// A null from keeps the card's current local pose as the start; a null to leaves the end
		// at zero, meaning the parent's origin with no rotation.
		Vector3 newEulerFrom = _transform.localEulerAngles;
		Vector3 newEulerTo = new Vector3();
		Vector3 newPositionFrom = _transform.localPosition;
		Vector3 newPositionTo = new Vector3();
		if (from != null) {
			newEulerFrom = from.localEulerAngles;
			newPositionFrom = from.localPosition;
		}
		if (to != null) {
			newEulerTo = to.localEulerAngles;
			newPositionTo = to.localPosition;
		}

		Animate_Move(newPositionFrom, newPositionTo, delay, duration);
		Animate_Rotate(newEulerFrom, newEulerTo, delay, duration);
	}

	public void Animate_Move(Vector3 from, Vector3 to, float delay = 0, float duration = 1f) {
		if (tweenPosition != null) {
			// The tween is disabled while from, to and timing change, and the card is snapped to
			// the start. ResetToBeginning and PlayForward then restart it from zero progress, even
			// if a previous move was still running.
			tweenPosition.enabled = false;
			tweenPosition.from = from;
			tweenPosition.to = to;
			_transform.localPosition = tweenPosition.from;
			tweenPosition.delay = delay;
			tweenPosition.duration = duration;
			tweenPosition.enabled = true;
			tweenPosition.ResetToBeginning();
			tweenPosition.PlayForward();
		}
	}

	public void Animate_Rotate(Vector3 fromEulerAngles, Vector3 toEulerAngles, float delay = 0, float duration = 1f) {
		if (tweenRotation != null) {
			tweenRotation.enabled = false;
			tweenRotation.from = fromEulerAngles;
			tweenRotation.to = toEulerAngles;
			_transform.localEulerAngles = tweenRotation.from;
			tweenRotation.duration = duration;
			tweenRotation.delay = delay;
			tweenRotation.enabled = true;
			tweenRotation.ResetToBeginning();
			tweenRotation.PlayForward();
		}
	}

	public void StopAnimation() {
		tweenPosition.enabled = false;
		tweenRotation.enabled = false;
	}

	/// <summary>
	/// Maps a value to the left edge of its column in a seven-column atlas, counted from the right:
	/// AS and HUIT sit at 6/7, SEPT and JOKER at 0. The two runs of seven share columns because
	/// GetCardFrontMaterial puts them on different materials. A value not listed returns 0.
	/// </summary>
	protected float GetUvX(CardLogic.CardValue cardValue) {
		float uvX = 0;
		switch (cardValue) {
			case CardLogic.CardValue.AS: {
					uvX = 6f / 7f;
				}
				break;
			case CardLogic.CardValue.DEUX: {
					uvX = 5f / 7f;
				}
				break;
			case CardLogic.CardValue.TROIS: {
					uvX = 4f / 7f;
				}
				break;
			case CardLogic.CardValue.QUATRE: {
					uvX = 3f / 7f;
				}
				break;
			case CardLogic.CardValue.CINQ: {
					uvX = 2f / 7f;
				}
				break;
			case CardLogic.CardValue.SIX: {
					uvX = 1f / 7f;
				}
				break;
			case CardLogic.CardValue.SEPT: {
					uvX = 0f;
				}
				break;
			case CardLogic.CardValue.HUIT: {
					uvX = 6f / 7f;
				}
				break;
			case CardLogic.CardValue.NEUF: {
					uvX = 5f / 7f;
				}
				break;
			case CardLogic.CardValue.DIX: {
					uvX = 4f / 7f;
				}
				break;
			case CardLogic.CardValue.VALET: {
					uvX = 3f / 7f;
				}
				break;
			case CardLogic.CardValue.DAME: {
					uvX = 2f / 7f;
				}
				break;
			case CardLogic.CardValue.ROI: {
					uvX = 1f / 7f;
				}
				break;
			case CardLogic.CardValue.JOKER: {
					uvX = 0f;
				}
				break;
		}
		return uvX;
	}

	/// <summary>
	/// AS through SEPT use cardMaterial1 and HUIT through JOKER use cardMaterial2, matching the
	/// column split in GetUvX; any other value returns null.
	/// </summary>
	protected Material GetCardFrontMaterial(CardLogic.CardValue cardValue) {
		Material cardMaterial = null;
		switch (cardValue) {
			case CardLogic.CardValue.AS:
			case CardLogic.CardValue.DEUX:
			case CardLogic.CardValue.TROIS:
			case CardLogic.CardValue.QUATRE:
			case CardLogic.CardValue.CINQ:
			case CardLogic.CardValue.SIX:
			case CardLogic.CardValue.SEPT: {
					cardMaterial = cardMaterial1;
				}
				break;
			case CardLogic.CardValue.HUIT:
			case CardLogic.CardValue.NEUF:
			case CardLogic.CardValue.DIX:
			case CardLogic.CardValue.VALET:
			case CardLogic.CardValue.DAME:
			case CardLogic.CardValue.ROI:
			case CardLogic.CardValue.JOKER: {
					cardMaterial = cardMaterial2;
				}
				break;
		}
		return cardMaterial;
	}

	/// <summary>
	/// Bottom edge of the color's row in a four-row atlas, 0.25 per row; CARREAU is 0 and PIQUE is
	/// 0.75.
	/// </summary>
	protected float GetUvY(CardLogic.CardColor cardColor) {
		float uvY = 0;
		switch (cardColor) {
			case CardLogic.CardColor.CARREAU: {
					uvY = 0;
				}
				break;
			case CardLogic.CardColor.TREFLE: {
					uvY = 0.25f;
				}
				break;
			case CardLogic.CardColor.COEUR: {
					uvY = 0.50f;
				}
				break;
			case CardLogic.CardColor.PIQUE: {
					uvY = 0.75f;
				}
				break;
		}
		return uvY;
	}

	[ContextMenu("Build Test Mesh")]
	public void BuildTestMeshes() {
		SetCardLogic(new CardLogic(CardLogic.CardColor.PIQUE, CardLogic.CardValue.DAME));
	}

	protected void AdaptMeshToCardLogic() {
		// Stops with an error if either MeshFilter is missing, before any mesh is touched.
		if (cardFrontMeshFilter == null) {
			Debug.LogError("cardFrontMeshFilter is null");
			return;
		}
		if (cardBackMeshFilter == null) {
			Debug.LogError("cardBackMeshFilter is null");
			return;
		}
		Mesh mesh = null;
		// MeshFilter.mesh hands back a mesh owned by this filter, so clearing it leaves other
		// objects sharing the imported mesh untouched.
		mesh = cardFrontMeshFilter.mesh;
		if (mesh == null) {
			cardFrontMeshFilter.mesh = new Mesh();
			mesh = cardFrontMeshFilter.mesh;
		}
		mesh.Clear();

		Mesh meshBack = null;
		meshBack = cardBackMeshFilter.mesh;
		if (meshBack == null) {
			cardBackMeshFilter.mesh = new Mesh();
			meshBack = cardBackMeshFilter.mesh;
		}
		meshBack.Clear();

		Vector3[] vertices = new Vector3[4];
		int[] triangles = new int[6];
		int[] trianglesBack = new int[6];
		Vector2[] uvs = new Vector2[4];
		Vector2[] uvsBack = new Vector2[4];
		// A 62 by 88 quad centred on the local origin, with corners ordered top-left, top-right,
		// bottom-right, bottom-left.
		vertices[0] = new Vector3(-cardPokerWidth / 2f, cardHeight / 2f, 0f);
		vertices[1] = new Vector3(cardPokerWidth / 2f, cardHeight / 2f, 0f);
		vertices[2] = new Vector3(cardPokerWidth / 2f, -cardHeight / 2f, 0f);
		vertices[3] = new Vector3(-cardPokerWidth / 2f, -cardHeight / 2f, 0f);
		//Forward
		triangles[0] = 0;
		triangles[1] = 1;
		triangles[2] = 3;
		triangles[3] = 1;
		triangles[4] = 2;
		triangles[5] = 3;
		//Backward
		trianglesBack[0] = 1;
		// Same corners with each triangle's winding reversed, so the back quad's normals point the
		// opposite way from the front quad's.
		trianglesBack[1] = 0;
		trianglesBack[2] = 2;
		trianglesBack[3] = 0;
		trianglesBack[4] = 3;
		trianglesBack[5] = 2;
		//Front
		Vector2 uvSize = new Vector2(1f / 7f, 1f / 4f);
		Vector2 uvOffset = new Vector2(GetUvX(cardLogic.value), GetUvY(cardLogic.color));
		uvs[0] = uvOffset + new Vector2(0, uvSize.y);
		uvs[1] = uvOffset + new Vector2(uvSize.x, uvSize.y);
		uvs[2] = uvOffset + new Vector2(uvSize.x, 0);
		uvs[3] = uvOffset + new Vector2(0, 0);
		//Back
		uvsBack[0] = new Vector2(backUvTopLeft.x, backUvTopLeft.y);
		uvsBack[1] = new Vector2(backUvBottomRight.x, backUvTopLeft.y);
		uvsBack[2] = new Vector2(backUvBottomRight.x, backUvBottomRight.y);
		uvsBack[3] = new Vector2(backUvTopLeft.x, backUvBottomRight.y);
		mesh.vertices = vertices;
		mesh.uv = uvs;
		mesh.triangles = triangles;
		meshBack.vertices = vertices;
		meshBack.uv = uvsBack;
		meshBack.triangles = trianglesBack;
		// Assigning sharedMesh only when it differs keeps each filter pointing at the rebuilt
		// instance.
		if (cardFrontMeshFilter != null && cardFrontMeshFilter.sharedMesh != mesh) {
			cardFrontMeshFilter.sharedMesh = mesh;
		}
		if (cardBackMeshFilter != null && cardBackMeshFilter.sharedMesh != meshBack) {
			cardBackMeshFilter.sharedMesh = meshBack;
		}
		if (cardFrontMeshRenderer != null) {
			cardFrontMeshRenderer.sharedMaterial = GetCardFrontMaterial(cardLogic.value);
		}
		if (cardBackMeshRenderer != null) {
			cardBackMeshRenderer.sharedMaterial = cardMaterialBack;
		}
		// Normals and bounds are recomputed only after vertices, UVs and triangles are all set.
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		mesh.Optimize();
		meshBack.RecalculateNormals();
		meshBack.RecalculateBounds();
		meshBack.Optimize();
	}
}
