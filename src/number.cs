/*
 * Shows an integer using one sprite per digit. When the value changes it briefly enlarges a target
 * object, which then shrinks back to normal size over the following frames.
 */
using UnityEngine;

public class number : MonoBehaviour
{
	public UISprite[] numbers;

	[SerializeField]
	private GameObject NumScaleObj;

	private int oldNum = -1;

	private float NumScaleUp = 1;

	[SerializeField]
	private string NumberName = "s";

	[SerializeField]
	private float firstScale = 1;

	[SerializeField]
	private bool ScaleUpFlag = true;

	[SerializeField]
	private bool center;


	[SerializeField]
	private float centerHaba;

	void Awake()
	{
		setNumber(0);
	}
	void Update()
	{
		numScaleMove();
	}

	public bool setNumber(int num)
	{
		// Returns false without touching the sprites when the value is unchanged. Because oldNum
		// starts at -1, Awake's setNumber(0) always draws.
		if (num == oldNum)
		{
			return false;
		}
		if (ScaleUpFlag)
		{
			// Zero keeps the current pulse size, and larger values give a bigger pulse. For
			// example, 305 starts the pulse at 2, which shrinks back to 1 in a third of a second
			// at 3 units per second.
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
		}

		oldNum = num;

		bool end = false;

		int nowCou = 0;

		// numbers[0] holds the ones digit, and digits are taken off with %10 and /10. For 305 with
		// prefix s, the sprites become s5, s0 and s3, nowCou ends at 2, and later slots are
		// hidden. A shorter array drops the leading digits.
		for (int i = 0; i < numbers.Length; i++)
		{
			if (end == true)
			{
				numbers[i].gameObject.SetActive(false);
				continue;
			}

			numbers[i].gameObject.SetActive(true);
			int digit = num % 10;
			numbers[i].spriteName = NumberName + digit;

			if (num >= 10)
			{
				nowCou ++;
				num /= 10;
			}
			else
			{
				end = true;
			}
		}

		//センター寄せ
		if (center ==  true)
		{
			// Shifts the whole display by centerHaba for each digit beyond the first.
			transform.localPosition = new Vector3(nowCou * centerHaba, 0, 0);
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

		// The z axis is not multiplied by firstScale.
		NumScaleObj.transform.localScale = new Vector3(
			NumScaleUp  * firstScale,
			NumScaleUp * firstScale,
			NumScaleUp);
	}
}
