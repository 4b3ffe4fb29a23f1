/*
 * Supplies fixed pairs of keyframe curves by template name. The one static method makes a two-slot
 * jagged array and fills both slots with hand-set keys for one of four known names. Any other name
 * leaves both slots null. Every filled curve runs from time 0 to time 1 in ascending order. The
 * first curve of each pair ends at the value it started from, while the second rises by about 1.
 */
using UnityEngine;

public class TweenPathTemplateLibrary : MonoBehaviour {
	
	/// <summary>
	/// Matching is exact and case-sensitive, and a null name falls to default. Each call builds new
	/// arrays, so callers may edit the result without changing what later calls return.
	/// </summary>
	public static Keyframe[][] GetKeyframeTemplatesByTemplateName(string templateName){
		
		// Slot 0 holds the first curve and slot 1 the second; both stay null until a case fills
		// them, so callers must check before reading keys.
		Keyframe[][] keyframesArr_Result = new Keyframe[2][];
		switch (templateName) {
		case "Default":
			// Three keys: a higher middle key near time 0.49 sits between two equal end values, so
			// the curve returns to where it started.
			keyframesArr_Result[0]=new Keyframe[3];
			keyframesArr_Result[0][0]=new Keyframe(){
				time=0f,
				value=0.0002340246f,
				inTangent=0.6081346f,
				outTangent=0.6081346f,
				tangentMode=17
			};
			keyframesArr_Result[0][1]=new Keyframe(){
				time=0.493293f,
				value=0.3002226f,
				inTangent=0.008049458f,
				outTangent=0.008049458f,
				tangentMode=1
			};
			keyframesArr_Result[0][2]=new Keyframe(){
				time=1f,
				value=0.0002340246f,
				inTangent=-0.5920357f,
				outTangent=-0.5920357f,
				tangentMode=5
			};
			// Two keys only, going from value 0 at time 0 to value 1 at time 1.
			keyframesArr_Result[1]=new Keyframe[2];
			keyframesArr_Result[1][0]=new Keyframe(){
				time=0f,
				value=0f,
				inTangent=18.92f,
				outTangent=1f,
				tangentMode=17
			};
			keyframesArr_Result[1][1]=new Keyframe(){
				time=1f,
				value=1f,
				inTangent=1f,
				outTangent=1f,
				tangentMode=5
			};
			break;
		case "Near":
			// As in Default's first curve, both ends share one value, here slightly below 0, but
			// the middle key comes earlier, near time 0.35.
			keyframesArr_Result[0]=new Keyframe[3];
			keyframesArr_Result[0][0]=new Keyframe(){
				time=0f,
				value=-0.009624671f,
				inTangent=1f,
				outTangent=0.3875483f,
				tangentMode=21
			};
			keyframesArr_Result[0][1]=new Keyframe(){
				time=0.3476866f,
				value=0.1251207f,
				inTangent=0.003496289f,
				outTangent=0.003496289f,
				tangentMode=0
			};
			keyframesArr_Result[0][2]=new Keyframe(){
				time=1f,
				value=-0.009624671f,
				inTangent=-0.2065654f,
				outTangent=-0.2065654f,
				tangentMode=10
			};
			// Rises from 0 to 1, but its middle key at about time 0.78 holds only about 0.29, so
			// most of the rise comes late.
			keyframesArr_Result[1]=new Keyframe[3];
			keyframesArr_Result[1][0]=new Keyframe(){
				time=0f,
				value=0f,
				inTangent=18.92f,
				outTangent=0.3704155f,
				tangentMode=17
			};
			keyframesArr_Result[1][1]=new Keyframe(){
				time=0.7766733f,
				value=0.2876919f,
				inTangent=1.779975f,
				outTangent=1.779975f,
				tangentMode=13
			};
			keyframesArr_Result[1][2]=new Keyframe(){
				time=1f,
				value=1f,
				inTangent=3.189534f,
				outTangent=3.189534f,
				tangentMode=10
			};
			break;
		case "dsfsd":
			// The middle key sits near time 0.91, so the curve climbs slowly and drops back to 0
			// within the last tenth.
			keyframesArr_Result[0]=new Keyframe[3];
			keyframesArr_Result[0][0]=new Keyframe(){
				time=0f,
				value=0f,
				inTangent=1f,
				outTangent=0.3976884f,
				tangentMode=21
			};
			keyframesArr_Result[0][1]=new Keyframe(){
				time=0.907781f,
				value=0.3610139f,
				inTangent=0.003496289f,
				outTangent=0.003496289f,
				tangentMode=0
			};
			keyframesArr_Result[0][2]=new Keyframe(){
				time=1f,
				value=0f,
				inTangent=-3.914746f,
				outTangent=-3.914746f,
				tangentMode=10
			};
			// Starts near 0.084 and ends near 1.084, so it spans about 1 like the other second
			// curves but is shifted upward.
			keyframesArr_Result[1]=new Keyframe[3];
			keyframesArr_Result[1][0]=new Keyframe(){
				time=0f,
				value=0.08391607f,
				inTangent=18.92f,
				outTangent=2.452177f,
				tangentMode=17
			};
			keyframesArr_Result[1][1]=new Keyframe(){
				time=0.2889772f,
				value=0.7925392f,
				inTangent=1.430988f,
				outTangent=1.430988f,
				tangentMode=13
			};
			keyframesArr_Result[1][2]=new Keyframe(){
				time=1f,
				value=1.083916f,
				inTangent=0.4097996f,
				outTangent=0.4097996f,
				tangentMode=10
			};
			break;
		case "123457":
			// Eight keys; the key at index 5 repeats the middle key of the dsfsd first curve, and
			// both ends match that curve too.
			keyframesArr_Result[0]=new Keyframe[8];
			keyframesArr_Result[0][0]=new Keyframe(){
				time=0f,
				value=0f,
				inTangent=1f,
				outTangent=1.259186f,
				tangentMode=21
			};
			keyframesArr_Result[0][1]=new Keyframe(){
				time=0.1232944f,
				value=0.1552507f,
				inTangent=1.259186f,
				outTangent=0.5178526f,
				tangentMode=5
			};
			keyframesArr_Result[0][2]=new Keyframe(){
				time=0.3002163f,
				value=0.0823682f,
				inTangent=0.3266335f,
				outTangent=0.3266335f,
				tangentMode=1
			};
			keyframesArr_Result[0][3]=new Keyframe(){
				time=0.6315703f,
				value=0.09181643f,
				inTangent=0.5747378f,
				outTangent=0.5747378f,
				tangentMode=1
			};
			keyframesArr_Result[0][4]=new Keyframe(){
				time=0.800958f,
				value=0.127935f,
				inTangent=1.272857f,
				outTangent=1.272857f,
				tangentMode=1
			};
			keyframesArr_Result[0][5]=new Keyframe(){
				time=0.907781f,
				value=0.3610139f,
				inTangent=0.003496289f,
				outTangent=0.003496289f,
				tangentMode=0
			};
			keyframesArr_Result[0][6]=new Keyframe(){
				time=0.9325208f,
				value=0.2456524f,
				inTangent=-4.618466f,
				outTangent=-4.618466f,
				tangentMode=0
			};
			keyframesArr_Result[0][7]=new Keyframe(){
				time=1f,
				value=0f,
				inTangent=-3.640416f,
				outTangent=-3.640416f,
				tangentMode=10
			};
			// Seven keys with the same end points as the dsfsd second curve; the key at index 2
			// equals that curve's middle key in time and value.
			keyframesArr_Result[1]=new Keyframe[7];
			keyframesArr_Result[1][0]=new Keyframe(){
				time=0f,
				value=0.08391607f,
				inTangent=18.92f,
				outTangent=1.143203f,
				tangentMode=17
			};
			keyframesArr_Result[1][1]=new Keyframe(){
				time=0.2141002f,
				value=0.3286762f,
				inTangent=1.143203f,
				outTangent=6.195001f,
				tangentMode=21
			};
			keyframesArr_Result[1][2]=new Keyframe(){
				time=0.2889772f,
				value=0.7925392f,
				inTangent=2.659751f,
				outTangent=2.659751f,
				tangentMode=13
			};
			keyframesArr_Result[1][3]=new Keyframe(){
				time=0.4647179f,
				value=0.6386784f,
				inTangent=0.3695306f,
				outTangent=0.3695306f,
				tangentMode=11
			};
			keyframesArr_Result[1][4]=new Keyframe(){
				time=0.5957206f,
				value=0.8501902f,
				inTangent=0.02907944f,
				outTangent=0.02907944f,
				tangentMode=11
			};
			keyframesArr_Result[1][5]=new Keyframe(){
				time=0.7699622f,
				value=0.5790005f,
				inTangent=0.3192617f,
				outTangent=0.3192617f,
				tangentMode=11
			};
			keyframesArr_Result[1][6]=new Keyframe(){
				time=1f,
				value=1.083916f,
				inTangent=2.194924f,
				outTangent=2.194924f,
				tangentMode=10
			};
			break;
		// Unknown names leave both slots null rather than throwing.
		default:
			break;
		}
		return keyframesArr_Result;
	}

}
