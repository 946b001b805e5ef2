/*
 * Rotates the ad network order so the network after the last used one comes first: [A,B,C,D] with
 * last B gives [C,D,A,B]. Otherwise the input list itself is returned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

static public class BrinerexAdLibUtil {
	public static List<string> GetOrder(List<string> cloudOrder, bool roundRobin, string lastNetwork) {
		if (roundRobin) {
			int i = cloudOrder.IndexOf(lastNetwork);
			if (i >= 0) {
				List<string> rotatedOrder = new List<string>();
				for (int j = i + 1; j < cloudOrder.Count; j++) {
					rotatedOrder.Add (cloudOrder[j]);
				}
				for (int j = 0; j <= i; j++) {
					rotatedOrder.Add (cloudOrder[j]);
				}
				return rotatedOrder;
			} else {
				return cloudOrder;
			}
		} else {
			return cloudOrder;
		}
	}
}
