/*
 * Draws the same digit display as number but with tk2dSprite arrays, naming each sprite by the
 * bare digit. It always pulses on a change and has no centring or scale multiplier.
 */
using UnityEngine;

public class numberTk : MonoBehaviour {

	public tk2dSprite[] numbers;

	[SerializeField]
	private GameObject NumScaleObj;

	int oldNum = -1;

	private float NumScaleUp = 1;

	// Use this for initialization
	void Awake () {
		setNumber(0);
	}
	
	// Update is called once per frame
	void Update () {
		numScaleMove();
	}

	public bool setNumber(int num)
	{
		if (num == oldNum)
		{
			return false;
		}

		// Zero keeps the current pulse. For example, 42 sets 1.2, which falls back to 1 in about
		// 0.07 s because Update subtracts 3 per second.
		if (num == 0)
		{
		}
		else if (num <= 10)
		{
			NumScaleUp = 1.1f;
		}
		else if (num <= 50)
		{
			NumScaleUp = 1.2f;
		}
		else if (num <= 100)
		{
			NumScaleUp = 1.5f;
		}
		else if (num <= 300)
		{
			NumScaleUp = 1.7f;
		}
		else
		{
			NumScaleUp = 2;
		}

		oldNum = num;

		bool end = false;

		// Index 0 holds the ones digit, and once the highest digit is drawn the remaining sprites
		// are deactivated, so 42 uses two sprites and an array that is too short drops leading
		// digits.
		for (int i = 0; i < numbers.Length; i++)
		{
			if (end == true)
			{
				numbers[i].gameObject.SetActive(false);
				continue;
			}

			numbers[i].gameObject.SetActive(true);
			int digit = num % 10;
			numbers[i].SetSprite(string.Empty+digit);

			if (num >= 10)
			{
				num /= 10;
			}
			else
			{
				end = true;
			}
		}

		return true;
	}

	private void numScaleMove()
	{
		if (NumScaleUp == 1.0f)
		{
			return;
		}
		
		NumScaleUp -= Time.deltaTime * 3;
		
		if (NumScaleUp <= 1.0f)
		{
			NumScaleUp = 1.0f;
		}

		if (NumScaleObj == null)
		{
			return;
		}
		
		NumScaleObj.transform.localScale = new Vector3(
			NumScaleUp, 
			NumScaleUp,
			NumScaleUp);
	}
}
