/*
 * Evaluates an arithmetic formula held in a string and returns a float. Evel first trims the
 * string and substitutes one substring for another. CheckError then rejects any character outside
 * the allowed set. Only a string that passes reaches stringToNumber, which splits it on operator
 * characters and folds the pieces left to right, using stacks for brackets. Apart from the
 * character tables, all state is local to each call.
 */
using UnityEngine;
using System.Collections.Generic;

public class Calculate {
	/// <summary>
	/// Lower and upper bounds of the accepted characters, compared by character code. '(' through
	/// '9' covers the brackets, '*', '+', '-', '.', '/' and the digits, plus ',', which symboError
	/// rejects separately.
	/// </summary>
	private static string symbo = "(9";
	private static string symboError = ",";
	private static Dictionary<string, int> pm;
	static char[] symboOperation = new char[] {'(', ')', '*', '/', '+', '-'};
	/// <summary>
	/// 公式计算,替换公式字符串中的 oldStr 为 newStr
	/// </summary>
	/// <returns>The evel.</returns>
	/// <param name="value">Value.</param>
	/// <param name="oldStr">Old string.</param>
	/// <param name="newStr">New string.</param>
	public static float Evel(string value, string oldStr, string newStr) {
		value = value.Trim();
		value = value.Replace(oldStr, newStr);
		// A rejected string yields 0, the same value a valid formula that sums to zero returns.
		// Spaces inside the string also fail this check, since Trim only removed them from the
		// ends.
		if (CheckError(value)) {
			return 0;
		}
		return stringToNumber(value);
	}
	
	private static bool CheckError(string info) {
		bool value = false;
		for (int i = 0; i < info.Length; i++) {
			// Every offending character is logged, not just the first, and the flag stays true
			// once set.
			if (info[i] < symbo[0] || info[i] > symbo[1] || info[i] == symboError[0]) {
				Debug.LogError("Error char : " + info[i] + " in string : " + info);
				value = true;
			}
		}
		return value;
	}
	
	private static float  stringToNumber(string info) {
		// '*' and '/' bind tighter than '+' and '-': "2+3*4" gives 14. Bracketed terms are
		// evaluated first and their result used as a single operand.
		string[] strArr = info.Split(symboOperation);
		
		// Recovers the operator between each pair of pieces by stepping past each piece's length
		// plus one character. For "6-8/2" the pieces are "6", "8" and "2", and the operators are
		// "-" and "/".
		string[] strOperation = new string[strArr.Length - 1];
		int length = 0;
		for (int i = 0; i < strOperation.Length; i++) {
			length += strArr[i].Length;
			strOperation[i] = info.Substring(length, 1);
			length ++;
		}
		float[] numberArr = new float[strArr.Length];  //创建数组
		float value = 0;                     //赋值数值
		float sum = 0;
		Stack<float> valueStack = new Stack<float>();
		Stack<string> opStack = new Stack<string>();
		string op = null;
		// sum holds the finished additive terms, value holds the term still being multiplied or
		// divided, and op is the operator before the current piece. Tracing "10-2*3": value is 10,
		// then '-' moves 10 into sum and sets value to -2, '*' makes value -6, and the final add
		// gives 4.
		for (int i = 0; i < strArr.Length; i++) {
			string prev = i == 0 ? null : strOperation[i - 1];
			string next = i < strOperation.Length ? strOperation[i] : null;
			// An opening bracket saves the outer sum, value and operator and starts a fresh
			// sub-expression. A closing bracket leaves op untouched because the restored outer
			// operator is applied instead.
			if (prev == "(") {
				valueStack.Push(sum);
				valueStack.Push(value);
				opStack.Push(op);
				sum = 0;
				value = 0;
				op = null;
			} else if (prev != ")") {
				op = prev;
			}
			// The pops reverse the push order, value first and then sum. For "2*(3+4)" the inner 7
			// becomes this position's operand and is multiplied by the saved 2, giving 14.
			if (prev == ")" && valueStack.Count > 0) {
				numberArr[i] = sum + value;
				value = valueStack.Pop();
				sum = valueStack.Pop();
				op = opStack.Pop();
			} else if (strArr[i].Length == 0 && (prev == "(" || prev == ")" || next == "(" || next == ")")) {
				continue;
			} else if (!float.TryParse(strArr[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out numberArr[i])) {      //将字符串转为float
				Debug.LogError("Error string to float!");
			}
			if (op == null) {
				value = numberArr[i];
			} else {
				switch (op) {       //对数值进行运算
				case "*":
					Multiplication(ref value, numberArr[i]);
					break;
				case "/":
					Divide(ref value, numberArr[i]);
					break;
				case "+":
					Add(ref sum, value);
					value = numberArr[i];
					break;
				case "-":
					Add(ref sum, value);
					value = -numberArr[i];
					break;
				}
			}
		}
		Add(ref value, sum);
		Debug.Log("Final number:" + value);
		return value;
	}
	
	//乘法
	private static void Multiplication(ref float strA, float strB) {
		strA = strA * 1.0f * strB ;
	}
	
	//除法
	private static void Divide(ref float strA, float strB) {
		// This is float division, so dividing by zero gives infinity or NaN rather than throwing.
		strA = strA * 1.0f / strB ;
	}
	
	//加法
	private static void Add(ref float strA, float strB) {
		strA = strA * 1.0f + strB ;
	}
	
	//减法
	private static void Sub(ref float strA, float strB) {
		strA = strA * 1.0f - strB ;
	}
}
