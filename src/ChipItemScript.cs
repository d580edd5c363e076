/*
 * Holds the identity and placement of one chip: chip id, value index, position id, reference
 * position, scale and rotation. SetBasicParameters sets them together and the getters read them
 * back.
 */
using UnityEngine;

public class ChipItemScript : MonoBehaviour {

	/// <summary>
	/// Each id stays -1 until SetBasicParameters runs, so a getter called earlier returns -1.
	/// </summary>
	private int chipId = -1;
	private int chipValueId = -1;
	private int positionId = -1;

	private Vector3 referencePosition;
	private Vector3 scale;
	private Quaternion rotation;

	private Bets.BetType betType;

	private Bets.InsideBet insideBet;
	private Bets.OutsideBet outsideBet;
	private Bets.TwoNumbers twoNumbers;
	private Bets.TwoNumbersHorizontal twoNumbersHorizontal;
	private Bets.TwoNumbersVertical twoNumbersVertical;
	private Bets.ThreeNumbers threeNumbers;
	private Bets.FourNumbers fourNumbers;
	private Bets.SixNumbers sixNumbers;
	private Bets.Trio trio;

	public void SetBasicParameters(int chipId, int chipValueId, int positionId, Vector3 referencePosition, Vector3 scale, Quaternion rotation) {
		this.chipId = chipId;
		this.chipValueId = chipValueId;
		this.positionId = positionId;
		this.referencePosition = referencePosition;
		this.scale = scale;
		this.rotation = rotation;
	}

	public int GetChipId() { return chipId; }
	public int GetChipValueId() { return chipValueId; }
	public int GetPositionId() { return positionId; }
	public Vector3 GetReferencePosition() { return referencePosition; }
	public Vector3 GetScale() { return scale; }
	public Quaternion GetRotation() { return rotation; }

}
