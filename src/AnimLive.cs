/*
 * Gives a layer or object an idle breathing motion: Start picks a random phase and caches the
 * PSD_Layer's base position, and Update turns elapsed time into a squash-and-stretch scale, a
 * drift away from that base and an optional pop-in. A component with copyOf set skips its own
 * oscillation and takes the leader's values each frame, so several pieces move in step, with
 * inverseCopy mirroring the horizontal drift.
 */
using UnityEngine;

public class AnimLive : MonoBehaviour 
{
	public float speed = 1.000f;
	public float amplitude = 10;
	public Vector2 offset = Vector2.zero;
	public float startingAppear = -1;
	
	public bool inverseCopy = false;
	public AnimLive copyOf;

	private PSD_Layer me;
	
	private float x,y;
	private float start;
	public float bump;
	public float appear = 1;
	
	public float elapsed;
	public float factor, bump_factor;
	
	public float f,g;
	
	public bool animeMe = false;
	
	// Use this for initialization
	void Start () 
	{
		// Subtracting up to PI seconds staggers the phase so separate objects do not pulse
		// together.
		start = Time.time-Mathf.PI*Random.value;
		
		me = gameObject.GetComponent<PSD_Layer>();
		if( me == null ) return;

		x = me.x;
		y = me.y;
	}
	
	public void Appear(float delay=0) // Showing when things get out
	{
		startingAppear = Time.time + delay;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( !me && !animeMe ) return;
		
		if( copyOf == null ) {

			elapsed = Time.time - start;
			elapsed *= speed;

			// With amplitude 10 this swings between -0.1 and 0.1, so the x scale runs from 0.9 to
			// 1.1 while y moves the opposite way.
			factor = amplitude/100.000f * Mathf.Sin( elapsed );
			bump_factor = 0.5f + 0.5f*Mathf.Sin( 0.300f * elapsed )*Mathf.Sin( 1.000f * elapsed );
			bump_factor *= bump;
			
			f = amplitude/100.000f * Mathf.Sin( 1.000f * elapsed ) + amplitude/150.000f * Mathf.Sin( 1.618f * elapsed );
			g = amplitude/100.000f * Mathf.Sin( 0.618f * elapsed ) + amplitude/150.000f * Mathf.Sin( 1.000f * elapsed );

			// Appearance or disappearnace of the animated object
			if( startingAppear > 0 ){
				float u = Time.time - startingAppear;
                    
				u = Mathf.Max( u, 0.0f );
				u = Mathf.Min( u, 1 );
                    
				float u2 = u * u;
				// The scale overshoots and then settles: 0 at u=0, about 1.10 near u=0.77 and
				// exactly 1 at u=1.
				appear = 2.875f * u - 1.875f * u2;
			}
			else appear = 1.0f;
			
			
		} else {

			elapsed = copyOf.elapsed;
			factor = copyOf.factor;
			bump_factor = copyOf.bump_factor;
			f = copyOf.f;
			g = copyOf.g;
			
			if( inverseCopy ) f = -f;
			
			offset = copyOf.offset;
			
			appear = copyOf.appear;
		}
		
		if( me != null ) me.transform.localScale = appear * new Vector3( bump_factor + 1.0f + factor, bump_factor + 1.0f - factor, 1.000000f );
         else transform.localScale = appear * new Vector3( bump_factor + 1.0f + factor, bump_factor + 1.0f - factor, 1.000000f );
		
		if( appear != 1 ) {
			UISprite sprite = gameObject.GetComponent<UISprite>();
			if( sprite ) sprite.alpha = appear;
		}

		if( me != null ){
			me.x = x + f*offset.x;
			me.y = y + g*offset.y;
		}
	}
}
