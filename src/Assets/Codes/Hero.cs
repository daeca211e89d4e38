/*
 * Controls the player character: the first touch steers it left or right, and a friction-damped
 * horizontal velocity keeps it inside the level's playable rectangle. Trigger contacts with
 * falling items ask the LevelController to buy, make or sell them. Success plays a catch animation
 * and destroys the item, and failure shrinks the item and stuns the hero at a lower top speed
 * until a timer expires. Init must run before physics updates, since only it assigns
 * sceneController and the three child sprites.
 */
using UnityEngine;

public class Hero : MonoBehaviour 
{
	float zOrder = 10f;
	LevelController sceneController;
	/// <summary>
	/// Seconds spent stunned; -1 means not stunned, and any value of 0 or more counts as stunned.
	/// </summary>
	float stunCount;
	float vel;
	
	GameObject sprite;
	GameObject spriteIdle;
	GameObject spriteAtrapa;
	
	public float pseudoFriction
	{
		get
		{
			return sceneController.pseudoFriction;
		}
	}
	
	/// <summary>
	/// While the stun timer runs the cap switches to stunnedSpeed, and ChangeVel clamps vel to this
	/// cap in both directions.
	/// </summary>
	public float maxVel
	{
		get
		{
			if(!stunned)
			{
				return sceneController.level.heroVel;
			}
			else
			{
				return sceneController.stunnedSpeed;
			}
		}
	}
	
	public float stunCountMax
	{
		get
		{
			return sceneController.stunTime;
		}
	}
	
	public bool stunned
	{
		get
		{
			return stunCount >= 0f;
		}
	}
	
	
	
	void Start() {

	}
	
	public void Init()
	{
		sceneController = GameObject.Find("SceneController").GetComponent<LevelController>();

		sprite = transform.FindChild("Sprite").gameObject;
		spriteIdle = transform.FindChild("SpriteIdle").gameObject;
		spriteAtrapa = transform.FindChild("SpriteAtrapa").gameObject;
		
		transform.parent = GlobalController.instance.root.transform;
		transform.localScale = new Vector3(1f, 1f, 1f);
		// Starts centered in the playable rectangle on its bottom edge, raised by the collider's
		// half height plus 100 units; playableRect is in screen fractions, so it is scaled by the
		// global width and height.
		transform.localPosition = new Vector3(sceneController.playableRect.center.x * GlobalController.instance.width ,
		sceneController.playableRect.yMin * GlobalController.instance.height + collider.bounds.extents.y + 100f, zOrder);
			
		
		unStun();
	}

	void FixedUpdate () 
	{
		// The timer advances only while stunned; once it reaches stunTime, unStun resets it to -1
		// and shows the idle sprite.
		if(stunned)
		{
			stunCount += Time.deltaTime;
			if(stunCount >= stunCountMax)
			{
				unStun();
			}
		}
	
		//Movement
		float direction = 0f;
		// Only the first touch steers, left half pushing left and right half pushing right; with
		// no touch, direction stays 0 and only friction slows the hero.
		if(Input.touches.Length > 0)
		{
			Touch t = Input.touches[0];
			
			if(t.position.x < Screen.width * 0.5)
			{
				direction = -1f;
			}
			else
			{
				direction = 1f;
			}
		}

		// vel is a per-step displacement: with maxVel 10 and a 0.02 s step it gains 0.2 per step,
		// moves the hero, then is scaled by pseudoFriction.
		ChangeVel(direction * maxVel * Time.deltaTime);
		
		transform.localPosition += new Vector3(vel, 0f, 0f);
		vel *= pseudoFriction;	
		
		if(vel < 0f)
		{
			transform.localScale = new Vector3(-1f, 1f, 1f);	
		}
		else
		{
			transform.localScale = new Vector3(1f,1f,1f);
		}


		float halfSpriteWidth = (collider as BoxCollider).size.x * 0.5f;
		
		// Limits are inset by half the collider width so the whole hero stays inside, and hitting
		// an edge zeroes vel.
		float minX = sceneController.playableRect.xMin * GlobalController.instance.width + halfSpriteWidth;
		float maxX = sceneController.playableRect.xMax * GlobalController.instance.width - halfSpriteWidth;
		
		if(transform.localPosition.x < minX)
		{
			transform.localPosition = new Vector3(minX, transform.localPosition.y, zOrder);
			vel = 0f;
		}
		else if(transform.localPosition.x > maxX)
		{
			transform.localPosition = new Vector3(maxX, transform.localPosition.y, zOrder);
			vel = 0f;
		}
	

	}
	
	void OnGUI()
	{

	}

	void CallNextStepInvTut()
	{
		sceneController.NextStepInvTut();
	}

	void CallNextStep2ndInvTut()
	{
		sceneController.NextStep2ndInvTut();
	}

	void CallSubstractTaxes()
	{
		sceneController.SubtractTaxes();
	}
	
	void OnTriggerEnter (Collider collider)
	{
		GameObject go = collider.gameObject;
		
		// Components are tried in the order ProductInput, MakeProduct, SellProduct, TaxesBar, and
		// only the first match is handled.
		ProductInput pi = go.GetComponent<ProductInput>();
		if(pi != null)
		{
			if(sceneController.AddProductInput(pi.productInput))
			{
				if(sceneController.level.n == 0)
				{
					// Invoke finds the method by name, so these strings must match the Call*
					// methods; tutorial steps advance one second after a catch on level 0, or on
					// level 2 while tutCounterEvent is below 12.
					Invoke("CallNextStepInvTut", 1);
				}
				else if(sceneController.level.n == 2 && sceneController.tutCounterEvent < 12)
				{
					Invoke("CallNextStep2ndInvTut", 1);
				}

				startCatch();
				Destroy(go);
			}
			else
			{
				
				// The rejected item keeps falling at half size with its collider disabled, so it
				// cannot trigger again.
				go.transform.GetComponent<BoxCollider>().enabled = false;
				go.transform.localScale = new Vector3(.5f, .5f, .5f);
				
		        stun();
		    }
		}
		else
		{
			MakeProduct mp = go.GetComponent<MakeProduct>();
			
			if(mp != null)
			{
				if(sceneController.MakeProduct(mp.product))
				{
					if(sceneController.level.n == 0)
					{
						Invoke("CallNextStepInvTut", 1);
					}
					else if(sceneController.level.n == 2 && sceneController.tutCounterEvent < 12)
					{
						Invoke("CallNextStep2ndInvTut", 1);
					}

					startCatch();
					Destroy(go);
				}
				else
				{
				
					go.transform.GetComponent<BoxCollider>().enabled = false;
					go.transform.localScale = new Vector3(.5f, .5f, .5f);
					
			        stun();
		        }
			}
			else
			{
				SellProduct sp = go.GetComponent<SellProduct>();
				
				if(sp != null)
				{
					if(sceneController.SellProduct(sp.product))
					{
						if(sceneController.level.n == 0)
						{
							Invoke("CallNextStepInvTut", 1);
						}
						else if(sceneController.level.n == 2 && sceneController.tutCounterEvent < 12)
						{
							Invoke("CallNextStep2ndInvTut", 1);
						}

						startCatchSell();
						Destroy(go);
					}
					else
					{
					
						go.transform.GetComponent<BoxCollider>().enabled = false;
						go.transform.localScale = new Vector3(.5f, .5f, .5f);
						
				        stun();
			        }
				}
				else
				{
					TaxesBar tb = go.GetComponent<TaxesBar>();
					
					if(tb != null)
					{
						// The taxes bar only schedules SubtractTaxes half a second later; nothing
						// is caught and no stun occurs.
						Invoke ("CallSubstractTaxes", 0.5f);
					}
					
				}
			}
		}
	}

	//ANIMACIONES

	public void startCatch()
	{
		sprite.GetComponentInChildren<MeshRenderer>().enabled = false; 
		spriteIdle.GetComponentInChildren<MeshRenderer>().enabled = false; 
		spriteAtrapa.GetComponentInChildren<MeshRenderer>().enabled = true;
		
		// Differs from startCatchSell only in the Play arguments; both refresh the taxes bar text
		// and schedule endCatch after 0.5 s.
		spriteAtrapa.GetComponent<Sprite>().Play(0, 13);
		if(sceneController.taxesBar != null)
		{
			int montoAPagar = sceneController.amountToTax();
			
			sceneController.taxesBar.GetComponentInChildren<TextMesh>().text 
			                                = sceneController.mtxtEndOfMonth.GetText() + ": " + montoAPagar.ToString();
		}

		Invoke("endCatch", 0.5f);
	}

	public void startCatchSell()
	{
		sprite.GetComponentInChildren<MeshRenderer>().enabled = false; 
		spriteIdle.GetComponentInChildren<MeshRenderer>().enabled = false; 
		spriteAtrapa.GetComponentInChildren<MeshRenderer>().enabled = true;
		
		spriteAtrapa.GetComponent<Sprite>().Play(13, 13);
		if(sceneController.taxesBar != null)
		{
			int montoAPagar = sceneController.amountToTax();
			
			sceneController.taxesBar.GetComponentInChildren<TextMesh>().text 
			                                = sceneController.mtxtEndOfMonth.GetText() + ": " + montoAPagar.ToString();
		}

		Invoke("endCatch", 0.5f);
	}

	public void endCatch()
	{
		// Shows whichever sprite fits the current state, so a stun that began during the catch
		// keeps the stun sprite.
		sprite.GetComponentInChildren<MeshRenderer>().enabled = stunned; 
		spriteAtrapa.GetComponentInChildren<MeshRenderer>().enabled = false;
		spriteIdle.GetComponentInChildren<MeshRenderer>().enabled = !stunned; 
	}

	public void stun()
	{
		// Restarts at 0 even when already stunned, so repeated misses extend the stun.
		stunCount = 0f;
		sceneController.MalabarioVoiceWrongPlay();
		sprite.GetComponentInChildren<MeshRenderer>().enabled = true;
		sprite.GetComponent<Sprite>().Play(1, 7);
	
		spriteIdle.GetComponentInChildren<MeshRenderer>().enabled = false; 
		spriteAtrapa.GetComponentInChildren<MeshRenderer>().enabled = false;	
	}

	public void unStun()
	{
		stunCount = -1f;

		sprite.GetComponentInChildren<MeshRenderer>().enabled = false; 
		spriteAtrapa.GetComponentInChildren<MeshRenderer>().enabled = false;
		
		spriteIdle.GetComponentInChildren<MeshRenderer>().enabled = true;
		spriteIdle.GetComponent<Sprite>().Play(0, 69); 
	}
	
	public void ChangeVel(float dv)
	{
		vel += dv;
		vel = Mathf.Clamp(vel, -maxVel, maxVel);
	}
}
