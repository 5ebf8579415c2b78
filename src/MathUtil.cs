using UnityEngine;

public class MathUtil {

	public static bool isProbabilityTrue(float probability) {
		return Random.value < probability;
	}

	/// <summary>
	/// count different whole numbers from [min, max) in random order.
	/// </summary>
	public static int[] getRandomNums(int min, int max, int count) {
		int[] nums = new int[max - min];
		for(int i=0; i<nums.Length; i++) {
			nums[i] = min + i;
		}
		for(int i=0; i<count; i++) {
			int j = Random.Range(i, nums.Length);
			int temp = nums[i];
			nums[i] = nums[j];
			nums[j] = temp;
		}
		System.Array.Resize(ref nums, count);
		return nums;
	}
}
