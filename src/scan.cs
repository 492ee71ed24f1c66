/*
 * Places a screen-edge guiTexture arrow pointing toward the live marker. Each Update it computes
 * the marker's horizontal bearing from the main camera, hides the arrow when the marker is roughly
 * ahead and otherwise puts it on the right, left or bottom edge. When no marker is active it
 * deactivates itself; mark.createOne turns it back on through the static instance.
 */
using UnityEngine;

public class scan : MonoBehaviour {
	
	private Transform cam_transform;
	public static scan instance;
	
	//引导文字
	public GameObject scantext = null;
	
	// Use this for initialization
	void Start () {
		cam_transform = Camera.main.transform;
		instance = this;
	}
	
	// Update is called once per frame
	
	void Update () {
		
		if(mark.live!=null && mark.live.active){
			
			Vector3 targetdir = mark.live.transform.position - cam_transform.position;
			
			Vector3 fwd = cam_transform.forward;
			Vector2 target_vec2 = new Vector2(targetdir.x,targetdir.z);
			Vector2 front_vec2 = new Vector2(fwd.x,fwd.z);
			Vector2 side_vec2 = new Vector2(fwd.z,-fwd.x);
			
			float angle_z = 0;
			// side_vec2 is the camera's forward direction turned a quarter turn to the right in
			// the x-z plane. A positive dot product therefore means the target is on the right,
			// and angle_z runs clockwise from 0 to 360 degrees. Example: target straight right
			// gives 90 and straight left gives 270.
			if(Vector2.Dot(target_vec2,side_vec2) > 0){
				angle_z = Vector2.Angle(target_vec2,front_vec2);
			}else{
				angle_z = 360f-Vector2.Angle(target_vec2,front_vec2);
			}
			
			float x = 0;
			float y = 0;
			// Within 66.5 degrees either side of straight ahead the arrow is hidden, and the
			// position update below then sets the inset to 0,0.
			if(angle_z<66.5 || angle_z>293.5){
	            guiTexture.enabled = false;
				
	        }else{
	            // Positions use a layout of 460 by 580 units scaled by GlobalDefine.screenScale,
	            // and the right edge covers 66.5 to 141.58 degrees. At 90 degrees the tangent is
	            // huge, so y is about 290, mid-height; at 141.58 the tangent is about -0.793, so y
	            // falls to about 0, the bottom corner.
	            if(angle_z<141.58f){
					guiTexture.enabled = true;
					x = 460f;
					y = 290f+230f/Mathf.Tan(angle_z*Mathf.PI/180);
					
					
					
				}else if(angle_z>218.42f){
					guiTexture.enabled = true;
					x = 0;
					y = 290-230f/Mathf.Tan(angle_z*Mathf.PI/180);
				
				}else{
					guiTexture.enabled = true;
					// On the bottom edge, at 180 degrees the tangent is 0, so x is 230, the
					// horizontal middle; at 141.58 or 218.42 degrees x reaches 460 or 0.
					x = 230-290*Mathf.Tan(angle_z*Mathf.PI/180);
					y = 0;
					
				}
				
	            
	            
	        }
			Rect rect = guiTexture.pixelInset;
			guiTexture.pixelInset = new Rect(
				x*GlobalDefine.screenScale.x, 
				y*GlobalDefine.screenScale.y, 
				rect.width, 
				rect.height
				);
			
		}else{
			if(scantext!=null){
				scantext.active = false;
			}
			gameObject.active = false;
		}
		
		if(scantext!=null && gameObject.active){
			// Writes the marker index, the arrow's visibility and the scene number into info's
			// text, and shows the guide text only for the first marker of scene 1 while the arrow
			// is visible.
			info.instance.guiText.text = "\n    "+mission_controller.mark_num+"\n"+guiTexture.enabled+"\n"+Global.sence_no;
			if(mission_controller.mark_num == 0 && guiTexture.enabled && Global.sence_no==1){
				scantext.active = true;
			}else{
				scantext.active = false;
			}
			
		}
	}
}
