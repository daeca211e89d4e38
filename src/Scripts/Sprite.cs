using UnityEngine;

//Muestra cuadros de una hoja de sprites en el renderer de su objeto
public class Sprite : MonoBehaviour
{
	public int columns = 1;
	public int rows = 1;
	public float framesPerSecond = 15f;

	public int frame = -1;	//cuadro que se muestra, -1 antes del primero

	private int firstFrame;
	private int frameCount;
	private bool realTime;
	private float elapsed;
	private float lastRealTime;

	public void Play(int frame)
	{
		Play(frame, 0);
	}

	//Repite los cuadros first a first+count-1 en tiempo de juego
	public void Play(int first, int count)
	{
		firstFrame = first;
		frameCount = count;
		realTime = false;
		elapsed = 0f;
		ShowFrame(first);
	}

	//Igual que Play, en tiempo real: corre en los menús con el juego en pausa
	public void PlayRealTime(int first, int count)
	{
		Play(first, count);
		realTime = true;
		lastRealTime = Time.realtimeSinceStartup;
	}

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		elapsed += realTime ? now - lastRealTime : Time.deltaTime;
		lastRealTime = now;
		if (frameCount > 0)
		{
			ShowFrame(firstFrame + (int)(elapsed * framesPerSecond) % frameCount);
		}
	}

	void ShowFrame(int f)
	{
		frame = f;
		Material material = GetComponent<Renderer>().material;
		material.mainTextureScale = new Vector2(1f / columns, 1f / rows);
		material.mainTextureOffset = new Vector2((f % columns) / (float)columns, 1f - (f / columns + 1) / (float)rows);
	}
}
