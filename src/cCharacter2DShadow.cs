/*
 * Each frame the shadow image is kept under a follow point, copying only its world x and keeping
 * its own y and z. Start applies the inspector rotation, scale and alpha. The setters change the
 * image only when one is assigned, except SetLocalYPos, which moves this transform directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class cCharacter2DShadow : MonoBehaviour
{
	public Transform		m_FollowPoint;

	public Image			m_ShadowImage;
	public float			m_StartRotation = 82.0f;

	public float			m_StartScale = 3.0f;

	public float			m_StartAlpha = 0.51f;

	void Start()
	{
		SetRotation( m_StartRotation );
		SetScale( m_StartScale );
		SetAlpha( m_StartAlpha );
	}
	
	void Update()
	{
		if( m_FollowPoint != null )
		{
			Vector3 localpos = transform.position;
			localpos.x = m_FollowPoint.position.x;

			transform.position = localpos;
		}
	}

	public void SetScale( float size )
	{
		if( m_ShadowImage )
		{
			// The new scale is also stored in m_StartScale, so that field holds the current scale.
			m_StartScale = size;
			m_ShadowImage.rectTransform.localScale = new Vector3( size, size, size);
		}
	}
	
	public void SetRotation( float rot )
	{
		if( m_ShadowImage )
		{
			Vector3 localEuler = m_ShadowImage.rectTransform.localEulerAngles;
			// Only the x angle changes, tilting the image; y and z rotation stay as they were.
			localEuler.x = rot;
			m_ShadowImage.rectTransform.localEulerAngles = localEuler;
		}
	}

	public void SetAlpha( float alpha )
	{
		if( m_ShadowImage )
		{
			Color col = m_ShadowImage.color;
			col.a = alpha;
			m_ShadowImage.color = col;
		}
	}

	public void SetLocalYPos( float YPos )
	{ 
		Vector3 localPos = transform.localPosition;
		localPos.y = YPos;
		transform.localPosition = localPos;
	}
}
