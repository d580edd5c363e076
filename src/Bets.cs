/*
 * Defines the roulette table layout as 154 integer position IDs and answers two questions about
 * them: whether a field's bet covers a winning number, and how much a field pays. IDs 0 to 36 are
 * the single numbers themselves, 37 to 141 are the splits, streets, corners, six-lines, trios and
 * First Four in contiguous blocks, and 142 to 153 are the outside bets along the grid's edges.
 * IsSelectedFieldNumber walks a hand-written table of which field IDs contain each number.
 * GetWinValue and GetMultiplier map a field ID to a payout multiplier by range checks over those
 * blocks, and GetWinValue scales it by a chip value from Chips.CHIP_VALUE.
 */
using System;
using UnityEngine;


/// <summary>
/// A holder of static constants, nested enums and static lookup functions; the constructor is empty
/// and no member shown here keeps instance state, so nothing needs an instance to be called.
/// </summary>
public class Bets
{
   

    // ID for each bet, so we can check which bet has been done in each of them in the table
    public static int TOTAL_POSITIONS = 154;
    public static int MAX_CHIPS_IN_LAYOUT = 500;
    public static int MAX_CHIPS_ON_POSITION = 20;
    public static int MAX_STEPS = 1000;

    /// <summary>
    /// Horizontal split IDs for pairs side by side in a row of three, numbered from 37 in table
    /// order with no gaps, 24 in all. GetWinValue treats every ID from the 1_2 ID to the 35_36 ID
    /// as a split, so any ID renumbered into that span would also be priced at 18.
    /// </summary>
    public static int ID_TWO_NUMBERS_HORIZONTAL_1_2 = 37;
    public static int ID_TWO_NUMBERS_HORIZONTAL_2_3 = 38;
    public static int ID_TWO_NUMBERS_HORIZONTAL_4_5 = 39;
    public static int ID_TWO_NUMBERS_HORIZONTAL_5_6 = 40;
    public static int ID_TWO_NUMBERS_HORIZONTAL_7_8 = 41;
    public static int ID_TWO_NUMBERS_HORIZONTAL_8_9 = 42;
    public static int ID_TWO_NUMBERS_HORIZONTAL_10_11 = 43;
    public static int ID_TWO_NUMBERS_HORIZONTAL_11_12 = 44;
    public static int ID_TWO_NUMBERS_HORIZONTAL_13_14 = 45;
    public static int ID_TWO_NUMBERS_HORIZONTAL_14_15 = 46;
    public static int ID_TWO_NUMBERS_HORIZONTAL_16_17 = 47;
    public static int ID_TWO_NUMBERS_HORIZONTAL_17_18 = 48;
    public static int ID_TWO_NUMBERS_HORIZONTAL_19_20 = 49;
    public static int ID_TWO_NUMBERS_HORIZONTAL_20_21 = 50;
    public static int ID_TWO_NUMBERS_HORIZONTAL_22_23 = 51;
    public static int ID_TWO_NUMBERS_HORIZONTAL_23_24 = 52;
    public static int ID_TWO_NUMBERS_HORIZONTAL_25_26 = 53;
    public static int ID_TWO_NUMBERS_HORIZONTAL_26_27 = 54;
    public static int ID_TWO_NUMBERS_HORIZONTAL_28_29 = 55;
    public static int ID_TWO_NUMBERS_HORIZONTAL_29_30 = 56;
    public static int ID_TWO_NUMBERS_HORIZONTAL_31_32 = 57;
    public static int ID_TWO_NUMBERS_HORIZONTAL_32_33 = 58;
    public static int ID_TWO_NUMBERS_HORIZONTAL_34_35 = 59;
    public static int ID_TWO_NUMBERS_HORIZONTAL_35_36 = 60;

    /// <summary>
    /// Vertical splits join a number with the one three higher, 1 and 4 through 33 and 36, as IDs
    /// 61 to 93 continuing straight on from the horizontal block; there are 33 because only numbers
    /// 1 to 33 have a partner three above them.
    /// </summary>
    public static int ID_TWO_NUMBERS_VERTICAL_1_4 = 61;
    public static int ID_TWO_NUMBERS_VERTICAL_2_5 = 62;
    public static int ID_TWO_NUMBERS_VERTICAL_3_6 = 63;
    public static int ID_TWO_NUMBERS_VERTICAL_4_7 = 64;
    public static int ID_TWO_NUMBERS_VERTICAL_5_8 = 65;
    public static int ID_TWO_NUMBERS_VERTICAL_6_9 = 66;
    public static int ID_TWO_NUMBERS_VERTICAL_7_10 = 67;
    public static int ID_TWO_NUMBERS_VERTICAL_8_11 = 68;
    public static int ID_TWO_NUMBERS_VERTICAL_9_12 = 69;
    public static int ID_TWO_NUMBERS_VERTICAL_10_13 = 70;
    public static int ID_TWO_NUMBERS_VERTICAL_11_14 = 71;
    public static int ID_TWO_NUMBERS_VERTICAL_12_15 = 72;
    public static int ID_TWO_NUMBERS_VERTICAL_13_16 = 73;
    public static int ID_TWO_NUMBERS_VERTICAL_14_17 = 74;
    public static int ID_TWO_NUMBERS_VERTICAL_15_18 = 75;
    public static int ID_TWO_NUMBERS_VERTICAL_16_19 = 76;
    public static int ID_TWO_NUMBERS_VERTICAL_17_20 = 77;
    public static int ID_TWO_NUMBERS_VERTICAL_18_21 = 78;
    public static int ID_TWO_NUMBERS_VERTICAL_19_22 = 79;
    public static int ID_TWO_NUMBERS_VERTICAL_20_23 = 80;
    public static int ID_TWO_NUMBERS_VERTICAL_21_24 = 81;
    public static int ID_TWO_NUMBERS_VERTICAL_22_25 = 82;
    public static int ID_TWO_NUMBERS_VERTICAL_23_26 = 83;
    public static int ID_TWO_NUMBERS_VERTICAL_24_27 = 84;
    public static int ID_TWO_NUMBERS_VERTICAL_25_28 = 85;
    public static int ID_TWO_NUMBERS_VERTICAL_26_29 = 86;
    public static int ID_TWO_NUMBERS_VERTICAL_27_30 = 87;
    public static int ID_TWO_NUMBERS_VERTICAL_28_31 = 88;
    public static int ID_TWO_NUMBERS_VERTICAL_29_32 = 89;
    public static int ID_TWO_NUMBERS_VERTICAL_30_33 = 90;
    public static int ID_TWO_NUMBERS_VERTICAL_31_34 = 91;
    public static int ID_TWO_NUMBERS_VERTICAL_32_35 = 92;
    public static int ID_TWO_NUMBERS_VERTICAL_33_36 = 93;

    /// <summary>
    /// Streets of three, one per row: row r, counting from 0, holds 3r+1 to 3r+3 and gets ID 94 +
    /// r, so 16_17_18 is row 5 and ID 99.
    /// </summary>
    public static int ID_THREE_NUMBERS_1_2_3 = 94;
    public static int ID_THREE_NUMBERS_4_5_6 = 95;
    public static int ID_THREE_NUMBERS_7_8_9 = 96;
    public static int ID_THREE_NUMBERS_10_11_12 = 97;
    public static int ID_THREE_NUMBERS_13_14_15 = 98;
    public static int ID_THREE_NUMBERS_16_17_18 = 99;
    public static int ID_THREE_NUMBERS_19_20_21 = 100;
    public static int ID_THREE_NUMBERS_22_23_24 = 101;
    public static int ID_THREE_NUMBERS_25_26_27 = 102;
    public static int ID_THREE_NUMBERS_28_29_30 = 103;
    public static int ID_THREE_NUMBERS_31_32_33 = 104;
    public static int ID_THREE_NUMBERS_34_35_36 = 105;

    /// <summary>
    /// Corners of four, two per pair of adjacent rows: the left one starts at a number n with n mod
    /// 3 equal to 1 and the right one at n mod 3 equal to 2. Eleven row pairs times 2 gives the 22
    /// IDs from 106 to 127.
    /// </summary>
    public static int ID_FOUR_NUMBERS_1_2_4_5 = 106;
    public static int ID_FOUR_NUMBERS_2_3_5_6 = 107;
    public static int ID_FOUR_NUMBERS_4_5_7_8 = 108;
    public static int ID_FOUR_NUMBERS_5_6_8_9 = 109;
    public static int ID_FOUR_NUMBERS_7_8_10_11 = 110;
    public static int ID_FOUR_NUMBERS_8_9_11_12 = 111;
    public static int ID_FOUR_NUMBERS_10_11_13_14 = 112;
    public static int ID_FOUR_NUMBERS_11_12_14_15 = 113;
    public static int ID_FOUR_NUMBERS_13_14_16_17 = 114;
    public static int ID_FOUR_NUMBERS_14_15_17_18 = 115;
    public static int ID_FOUR_NUMBERS_16_17_19_20 = 116;
    public static int ID_FOUR_NUMBERS_17_18_20_21 = 117;
    public static int ID_FOUR_NUMBERS_19_20_22_23 = 118;
    public static int ID_FOUR_NUMBERS_20_21_23_24 = 119;
    public static int ID_FOUR_NUMBERS_22_23_25_26 = 120;
    public static int ID_FOUR_NUMBERS_23_24_26_27 = 121;
    public static int ID_FOUR_NUMBERS_25_26_28_29 = 122;
    public static int ID_FOUR_NUMBERS_26_27_29_30 = 123;
    public static int ID_FOUR_NUMBERS_28_29_31_32 = 124;
    public static int ID_FOUR_NUMBERS_29_30_32_33 = 125;
    public static int ID_FOUR_NUMBERS_31_32_34_35 = 126;
    public static int ID_FOUR_NUMBERS_32_33_35_36 = 127;

    /// <summary>
    /// Six-lines span two whole adjacent rows, so 12 rows give 11 of them, IDs 128 to 138; the one
    /// starting at row r, counting from 0, has ID 128 + r, e.g. row 10 gives 31..36 and ID 138.
    /// </summary>
    public static int ID_SIX_NUMBERS_1_2_3_4_5_6 = 128;
    public static int ID_SIX_NUMBERS_4_5_6_7_8_9 = 129;
    public static int ID_SIX_NUMBERS_7_8_9_10_11_12 = 130;
    public static int ID_SIX_NUMBERS_10_11_12_13_14_15 = 131;
    public static int ID_SIX_NUMBERS_13_14_15_16_17_18 = 132;
    public static int ID_SIX_NUMBERS_16_17_18_19_20_21 = 133;
    public static int ID_SIX_NUMBERS_19_20_21_22_23_24 = 134;
    public static int ID_SIX_NUMBERS_22_23_24_25_26_27 = 135;
    public static int ID_SIX_NUMBERS_25_26_27_28_29_30 = 136;
    public static int ID_SIX_NUMBERS_28_29_30_31_32_33 = 137;
    public static int ID_SIX_NUMBERS_31_32_33_34_35_36 = 138;

    /// <summary>
    /// Trios join zero with two first-row numbers. IsSelectedFieldNumber lists 139 under 0, 1 and 2
    /// and lists 140 under 0, 2 and 3, so number 2 falls under both trios.
    /// </summary>
    public static int ID_TRIO_0_1_2 = 139;
    public static int ID_TRIO_0_2_3 = 140;

    /// <summary>
    /// First Four is listed under 0, 1, 2 and 3 in IsSelectedFieldNumber, and both payout ladders
    /// price it at 9 like a corner.
    /// </summary>
    public static int ID_FIRST_FOUR = 141;


    /// <summary>
    /// Outside bets along the bottom edge, IDs 142 to 147. The number lists attach 1_TO_18 to 1..18
    /// and 19_TO_36 to 19..36, and zero is listed under none of these six, so a zero result wins
    /// none of them.
    /// </summary>
    public static int ID_DOWN_BET_1_TO_18 = 142;
    public static int ID_DOWN_BET_EVEN = 143;
    public static int ID_DOWN_BET_RED = 144;
    public static int ID_DOWN_BET_BLACK = 145;
    public static int ID_DOWN_BET_ODD = 146;
    public static int ID_DOWN_BET_19_TO_36 = 147;

    /// <summary>
    /// Dozens: the number lists attach 1ST_12 to 1..12, 2ND_12 to 13..24 and 3RD_12 to 25..36.
    /// </summary>
    public static int ID_UP_BET_1ST_12 = 148;
    public static int ID_UP_BET_2ND_12 = 149;
    public static int ID_UP_BET_3RD_12 = 150;

    /// <summary>
    /// Columns: BOTTOM is attached to numbers with n mod 3 equal to 1 (1, 4, ... 34), MIDDLE to n
    /// mod 3 equal to 2 (2, 5, ... 35), and TOP to multiples of 3 (3, 6, ... 36). 153 is the
    /// highest ID, one below TOTAL_POSITIONS.
    /// </summary>
    public static int ID_RIGHT_BET_2_TO_1_BOTTOM = 151;
    public static int ID_RIGHT_BET_2_TO_1_MIDDLE = 152;
    public static int ID_RIGHT_BET_2_TO_1_TOP = 153;

    /// <summary>
    /// Empty constructor; every member used by the methods here is static.
    /// </summary>
    public Bets()
    {

    }

    /// <summary>
    /// Colour of a wheel number; GetNumberColor returns only Green, Red or Black, never None.
    /// </summary>
    public enum NumberColor
    {
        None,
        Red,
        Black,
        Green
    }

    /// <summary>
    /// Classifies by explicit membership rather than arithmetic: zero is green, the 18 numbers in
    /// the list are red, and everything else is black. There is no range check, so -1, 37 or a bet
    /// ID such as 144 also come back as Black.
    /// </summary>
    public static NumberColor GetNumberColor(int number)
    {
        if (number == 0)
            return NumberColor.Green;

        // This red list is kept apart from the RED and BLACK entries in IsSelectedFieldNumber, so
        // changing one does not change the other. Parity does not decide colour: 12 and 19 are
        // red, while their neighbours 11 and 20 are black.
        if (number == 1 || number == 3 || number == 5 || number == 7 || number == 9 || number == 12 || number == 14 || number == 16 || number == 18 || number == 19 || number == 21 || number == 23 || number == 25 || number == 27 || number == 30 || number == 32 || number == 34 || number == 36)
            return NumberColor.Red;

        return NumberColor.Black;
    }

    /// <summary>
    /// Two broad bet categories; the ID constants split the same way, with 0 to 141 on the number
    /// grid and 142 to 153 along its edges.
    /// </summary>
    public enum BetType
    {
        InsideBet,
        OutsideBet
    }

    /// <summary>
    /// Outside bet kinds, with None at ordinal 0. Their ordinals do not equal the outside IDs 142
    /// to 153, and the order differs (Bet19To36 is second here, but its ID is the last of the
    /// bottom-edge group), so no fixed offset converts one to the other. The 2-to-1 names say
    /// Left/Center/Right where the IDs say BOTTOM/MIDDLE/TOP.
    /// </summary>
    public enum OutsideBet
    {
        None,
        Bet1To18,
        Bet19To36,
        BetEven,
        BetOdd,
        BetRed,
        BetBlack,
        Bet1st12,
        Bet2nd12,
        Bet3rd12,
        Bet2To1Left,
        Bet2To1Center,
        Bet2To1Right,
    }


    /// <summary>
    /// Inside bet kinds, with None first; TwoNumbers, ThreeNumbers, FourNumbers, SixNumbers and
    /// Trio each have a position enum below, while OneNumber and FirstFour do not.
    /// </summary>
    public enum InsideBet
    {
        None,
        OneNumber,
        TwoNumbers,
        ThreeNumbers,
        FourNumbers,
        SixNumbers,
        Trio,
        FirstFour
    }


    /// <summary>
    /// Orientation of a split; the horizontal and vertical position enums that follow each cover
    /// one orientation.
    /// </summary>
    public enum TwoNumbers
    {
        None,
        Horizontal,
        Vertical
    }


    /// <summary>
    /// Horizontal split positions in the same order as the ID constants 37 to 60, with None at 0,
    /// so ordinal k corresponds to ID 36 + k; for example, Pos_5_6 is ordinal 4 and its ID is 40.
    /// </summary>
    public enum TwoNumbersHorizontal
    {
        None,
        Pos_1_2,
        Pos_2_3,
        Pos_4_5,
        Pos_5_6,
        Pos_7_8,
        Pos_8_9,
        Pos_10_11,
        Pos_11_12,
        Pos_13_14,
        Pos_14_15,
        Pos_16_17,
        Pos_17_18,
        Pos_19_20,
        Pos_20_21,
        Pos_22_23,
        Pos_23_24,
        Pos_25_26,
        Pos_26_27,
        Pos_28_29,
        Pos_29_30,
        Pos_31_32,
        Pos_32_33,
        Pos_34_35,
        Pos_35_36
    }

    // Standard Vertical list
    public enum TwoNumbersVertical
    {
        /// <summary>
        /// Ordinal k lines up with vertical split ID 60 + k: Pos_1_4 is 1 with ID 61, and Pos_33_36
        /// is 33 with ID 93.
        /// </summary>
        None,
        Pos_1_4,
        Pos_2_5,
        Pos_3_6,
        Pos_4_7,
        Pos_5_8,
        Pos_6_9,
        Pos_7_10,
        Pos_8_11,
        Pos_9_12,
        Pos_10_13,
        Pos_11_14,
        Pos_12_15,
        Pos_13_16,
        Pos_14_17,
        Pos_15_18,
        Pos_16_19,
        Pos_17_20,
        Pos_18_21,
        Pos_19_22,
        Pos_20_23,
        Pos_21_24,
        Pos_22_25,
        Pos_23_26,
        Pos_24_27,
        Pos_25_28,
        Pos_26_29,
        Pos_27_30,
        Pos_28_31,
        Pos_29_32,
        Pos_30_33,
        Pos_31_34,
        Pos_32_35,
        Pos_33_36
    }

    /// <summary>
    /// Ordinal k lines up with street ID 93 + k; for example, Pos_34_35_36 is 12 and its ID is 105.
    /// </summary>
    public enum ThreeNumbers
    {
        None,
        Pos_1_2_3,
        Pos_4_5_6,
        Pos_7_8_9,
        Pos_10_11_12,
        Pos_13_14_15,
        Pos_16_17_18,
        Pos_19_20_21,
        Pos_22_23_24,
        Pos_25_26_27,
        Pos_28_29_30,
        Pos_31_32_33,
        Pos_34_35_36
    }


    /// <summary>
    /// Ordinal k lines up with corner ID 105 + k; for example, Pos_32_33_35_36 is 22 and its ID is
    /// 127.
    /// </summary>
    public enum FourNumbers
    {
        None,
        Pos_1_2_4_5,
        Pos_2_3_5_6,
        Pos_4_5_7_8,
        Pos_5_6_8_9,
        Pos_7_8_10_11,
        Pos_8_9_11_12,
        Pos_10_11_13_14,
        Pos_11_12_14_15,
        Pos_13_14_16_17,
        Pos_14_15_17_18,
        Pos_16_17_19_20,
        Pos_17_18_20_21,
        Pos_19_20_22_23,
        Pos_20_21_23_24,
        Pos_22_23_25_26,
        Pos_23_24_26_27,
        Pos_25_26_28_29,
        Pos_26_27_29_30,
        Pos_28_29_31_32,
        Pos_29_30_32_33,
        Pos_31_32_34_35,
        Pos_32_33_35_36
    }

    /// <summary>
    /// Ordinal k lines up with six-line ID 127 + k; for example, Pos_31_32_33_34_35_36 is 11 and
    /// its ID is 138.
    /// </summary>
    public enum SixNumbers
    {
        None,
        Pos_1_2_3_4_5_6,
        Pos_4_5_6_7_8_9,
        Pos_7_8_9_10_11_12,
        Pos_10_11_12_13_14_15,
        Pos_13_14_15_16_17_18,
        Pos_16_17_18_19_20_21,
        Pos_19_20_21_22_23_24,
        Pos_22_23_24_25_26_27,
        Pos_25_26_27_28_29_30,
        Pos_28_29_30_31_32_33,
        Pos_31_32_33_34_35_36
    }

    /// <summary>
    /// Ordinal k lines up with trio ID 138 + k, so Pos_0_2_3 is 2 with ID 140; First Four has a
    /// single ID and no position enum.
    /// </summary>
    public enum Trio
    {
        None,
        Pos_0_1_2,
        Pos_0_2_3
    }

    /// <summary>
    /// Returns whether a chip on field iField wins when iNumber comes up. The straight test comes
    /// first; then the switch checks the winning number's own list of every other field that
    /// contains it. A number outside 0..36 has no case, so only equal arguments, such as (144,
    /// 144), return true for it. Example: iField 144 (RED) with iNumber 5 matches the RED entry in
    /// case 5 and returns true, while with iNumber 2 it reaches that case's break and returns
    /// false.
    /// </summary>
    public static bool IsSelectedFieldNumber(int iField, int iNumber)
    {
        // Straight-up match, which works because IDs 0 to 36 equal the numbers they cover; since
        // it runs before the switch, no case list needs to name the number's own ID.
        if (iField == iNumber)
            return true;

        // Each case must list every split, street, corner, six-line, trio, First Four and outside
        // ID that touches that number. An ID left out of a list makes that bet lose on that
        // number, and nothing else checks for it.
        switch (iNumber)
        {
            // Zero belongs to no split, street, corner, six-line or outside field, only to the two
            // trios and First Four; a straight bet on 0 is caught by the equality test above.
            case 0:
                if (iField == ID_TRIO_0_1_2 ||
                    iField == ID_TRIO_0_2_3 ||
                    iField == ID_FIRST_FOUR)
                {
                    return true;
                }
                break;

            // 1 is a corner of the grid: one horizontal split, no vertical split below it, one
            // corner and one six-line, plus trio 0_1_2 and First Four; its entries say ODD, RED
            // and column BOTTOM.
            case 1:
                if (iField == ID_TWO_NUMBERS_HORIZONTAL_1_2 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_1_4 ||

                    iField == ID_THREE_NUMBERS_1_2_3 ||

                    iField == ID_FOUR_NUMBERS_1_2_4_5 ||

                    iField == ID_SIX_NUMBERS_1_2_3_4_5_6 ||

                    iField == ID_TRIO_0_1_2 ||

                    iField == ID_FIRST_FOUR ||

                    iField == ID_DOWN_BET_1_TO_18 ||
                    iField == ID_DOWN_BET_ODD ||
                    iField == ID_DOWN_BET_RED ||

                    iField == ID_UP_BET_1ST_12 ||

                    iField == ID_RIGHT_BET_2_TO_1_BOTTOM
                    )
                {
                    return true;
                }
                break;

            // 2 sits between 1 and 3, so it has two horizontal splits and two corners but only one
            // vertical split, and it is the only number listed under both trios; its entries say
            // EVEN, BLACK and column MIDDLE.
            case 2:
                if (iField == ID_TWO_NUMBERS_HORIZONTAL_1_2 ||
                    iField == ID_TWO_NUMBERS_HORIZONTAL_2_3 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_2_5 ||

                    iField == ID_THREE_NUMBERS_1_2_3 ||

                    iField == ID_FOUR_NUMBERS_1_2_4_5 ||
                    iField == ID_FOUR_NUMBERS_2_3_5_6 ||

                    iField == ID_SIX_NUMBERS_1_2_3_4_5_6 ||

                    iField == ID_TRIO_0_1_2 ||
                    iField == ID_TRIO_0_2_3 ||
                    iField == ID_FIRST_FOUR ||

                    iField == ID_DOWN_BET_1_TO_18 ||
                    iField == ID_DOWN_BET_EVEN ||
                    iField == ID_DOWN_BET_BLACK ||

                    iField == ID_UP_BET_1ST_12 ||

                    iField == ID_RIGHT_BET_2_TO_1_MIDDLE
                    )
                {
                    return true;
                }
                break;

            // 3 mirrors 1 on the top side, with split 2_3, vertical 3_6, corner 2_3_5_6, trio
            // 0_2_3 and First Four; its entries say ODD, RED and column TOP.
            case 3:
                if (iField == ID_TWO_NUMBERS_HORIZONTAL_2_3 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_3_6 ||

                    iField == ID_THREE_NUMBERS_1_2_3 ||

                    iField == ID_FOUR_NUMBERS_2_3_5_6 ||

                    iField == ID_SIX_NUMBERS_1_2_3_4_5_6 ||

                    iField == ID_TRIO_0_2_3 ||
                    iField == ID_FIRST_FOUR ||

                    iField == ID_DOWN_BET_1_TO_18 ||
                    iField == ID_DOWN_BET_ODD ||
                    iField == ID_DOWN_BET_RED ||

                    iField == ID_UP_BET_1ST_12 ||

                    iField == ID_RIGHT_BET_2_TO_1_TOP
                    )
                {
                    return true;
                }
                break;

            // From 4 to 33, each number has a vertical split both below and above it and belongs
            // to two six-lines; side numbers such as 4 have one horizontal split and two corners.
            case 4:
                if (iField == ID_TWO_NUMBERS_HORIZONTAL_4_5 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_1_4 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_4_7 ||

                    iField == ID_THREE_NUMBERS_4_5_6 ||

                    iField == ID_FOUR_NUMBERS_1_2_4_5 ||
                    iField == ID_FOUR_NUMBERS_4_5_7_8 ||

                    iField == ID_SIX_NUMBERS_1_2_3_4_5_6 ||
                    iField == ID_SIX_NUMBERS_4_5_6_7_8_9 ||

                    iField == ID_DOWN_BET_1_TO_18 ||
                    iField == ID_DOWN_BET_EVEN ||
                    iField == ID_DOWN_BET_BLACK ||

                    iField == ID_UP_BET_1ST_12 ||

                    iField == ID_RIGHT_BET_2_TO_1_BOTTOM
                    )
                {
                    return true;
                }
                break;

            // A centre-column number such as 5 has the fullest list, 16 IDs: 2 horizontal and 2
            // vertical splits, 1 street, 4 corners, 2 six-lines, 3 bottom-edge bets, a dozen and a
            // column. With the straight-up test, that makes 17 winning fields.
            case 5:
                if (iField == ID_TWO_NUMBERS_HORIZONTAL_4_5 ||
                    iField == ID_TWO_NUMBERS_HORIZONTAL_5_6 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_2_5 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_5_8 ||

                    iField == ID_THREE_NUMBERS_4_5_6 ||

                    iField == ID_FOUR_NUMBERS_1_2_4_5 ||
                    iField == ID_FOUR_NUMBERS_2_3_5_6 ||
                    iField == ID_FOUR_NUMBERS_4_5_7_8 ||
                    iField == ID_FOUR_NUMBERS_5_6_8_9 ||

                    iField == ID_SIX_NUMBERS_1_2_3_4_5_6 ||
                    iField == ID_SIX_NUMBERS_4_5_6_7_8_9 ||

                    iField == ID_DOWN_BET_1_TO_18 ||
                    iField == ID_DOWN_BET_ODD ||
                    iField == ID_DOWN_BET_RED ||

                    iField == ID_UP_BET_1ST_12 ||

                    iField == ID_RIGHT_BET_2_TO_1_MIDDLE
                    )
                {
                    return true;
                }
                break;

            // 6 is a top-side number with split 5_6, verticals 3_6 and 6_9, and corners 2_3_5_6
            // and 5_6_8_9; its entries say EVEN, BLACK and column TOP.
            case 6:
                if (iField == ID_TWO_NUMBERS_HORIZONTAL_5_6 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_3_6 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_6_9 ||

                    iField == ID_THREE_NUMBERS_4_5_6 ||

                    iField == ID_FOUR_NUMBERS_2_3_5_6 ||
                    iField == ID_FOUR_NUMBERS_5_6_8_9 ||

                    iField == ID_SIX_NUMBERS_1_2_3_4_5_6 ||
                    iField == ID_SIX_NUMBERS_4_5_6_7_8_9 ||

                    iField == ID_DOWN_BET_1_TO_18 ||
                    iField == ID_DOWN_BET_EVEN ||
                    iField == ID_DOWN_BET_BLACK ||

                    iField == ID_UP_BET_1ST_12 ||

                    iField == ID_RIGHT_BET_2_TO_1_TOP)
                {
                    return true;
                }
                break;

            // 7 starts the third row (street ID 96) and is the first number whose two six-lines
            // are 4..9 and 7..12; its entries say ODD, RED and column BOTTOM.
            case 7:
                if (iField == ID_TWO_NUMBERS_HORIZONTAL_7_8 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_4_7 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_7_10 ||

                    iField == ID_THREE_NUMBERS_7_8_9 ||

                    iField == ID_FOUR_NUMBERS_4_5_7_8 ||
                    iField == ID_FOUR_NUMBERS_7_8_10_11 ||

                    iField == ID_SIX_NUMBERS_4_5_6_7_8_9 ||
                    iField == ID_SIX_NUMBERS_7_8_9_10_11_12 ||

                    iField == ID_DOWN_BET_1_TO_18 ||
                    iField == ID_DOWN_BET_ODD ||
                    iField == ID_DOWN_BET_RED ||

                    iField == ID_UP_BET_1ST_12 ||

                    iField == ID_RIGHT_BET_2_TO_1_BOTTOM
                    )
                {
                    return true;
                }
                break;

            // 8 is the centre of the third row, with four corners from 4_5_7_8 to 8_9_11_12; its
            // entries say EVEN, BLACK and column MIDDLE.
            case 8:
                if (iField == ID_TWO_NUMBERS_HORIZONTAL_7_8 ||
                    iField == ID_TWO_NUMBERS_HORIZONTAL_8_9 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_5_8 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_8_11 ||

                    iField == ID_THREE_NUMBERS_7_8_9 ||

                    iField == ID_FOUR_NUMBERS_4_5_7_8 ||
                    iField == ID_FOUR_NUMBERS_5_6_8_9 ||
                    iField == ID_FOUR_NUMBERS_7_8_10_11 ||
                    iField == ID_FOUR_NUMBERS_8_9_11_12 ||

                    iField == ID_SIX_NUMBERS_4_5_6_7_8_9 ||
                    iField == ID_SIX_NUMBERS_7_8_9_10_11_12 ||

                    iField == ID_DOWN_BET_1_TO_18 ||
                    iField == ID_DOWN_BET_EVEN ||
                    iField == ID_DOWN_BET_BLACK ||


                    iField == ID_UP_BET_1ST_12 ||

                    iField == ID_RIGHT_BET_2_TO_1_MIDDLE
                    )
                {
                    return true;
                }
                break;

            // 9 is the top of the third row; its entries say ODD, RED, dozen 1ST_12 and column
            // TOP.
            case 9:
                if (iField == ID_TWO_NUMBERS_HORIZONTAL_8_9 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_6_9 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_9_12 ||

                    iField == ID_THREE_NUMBERS_7_8_9 ||

                    iField == ID_FOUR_NUMBERS_5_6_8_9 ||
                    iField == ID_FOUR_NUMBERS_8_9_11_12 ||

                    iField == ID_SIX_NUMBERS_4_5_6_7_8_9 ||
                    iField == ID_SIX_NUMBERS_7_8_9_10_11_12 ||

                    iField == ID_DOWN_BET_1_TO_18 ||
                    iField == ID_DOWN_BET_ODD ||
                    iField == ID_DOWN_BET_RED ||

                    iField == ID_UP_BET_1ST_12 ||

                    iField == ID_RIGHT_BET_2_TO_1_TOP
                    )
                {
                    return true;
                }
                break;


            // 10 is listed as BLACK and EVEN, so colour here is set number by number rather than
            // alternating; its column is BOTTOM and its dozen 1ST_12.
            case 10:
                if (iField == ID_TWO_NUMBERS_HORIZONTAL_10_11 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_7_10 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_10_13 ||

                    iField == ID_THREE_NUMBERS_10_11_12 ||

                    iField == ID_FOUR_NUMBERS_7_8_10_11 ||
                    iField == ID_FOUR_NUMBERS_10_11_13_14 ||

                    iField == ID_SIX_NUMBERS_7_8_9_10_11_12 ||
                    iField == ID_SIX_NUMBERS_10_11_12_13_14_15 ||

                    iField == ID_DOWN_BET_1_TO_18 ||
                    iField == ID_DOWN_BET_EVEN ||
                    iField == ID_DOWN_BET_BLACK ||

                    iField == ID_UP_BET_1ST_12 ||

                    iField == ID_RIGHT_BET_2_TO_1_BOTTOM
                    )
                {
                    return true;
                }
                break;

            // 11 is ODD and BLACK in the centre column, with four corners from 7_8_10_11 through
            // 11_12_14_15.
            case 11:
                if (iField == ID_TWO_NUMBERS_HORIZONTAL_10_11 ||
                    iField == ID_TWO_NUMBERS_HORIZONTAL_11_12 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_8_11 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_11_14 ||

                    iField == ID_THREE_NUMBERS_10_11_12 ||

                    iField == ID_FOUR_NUMBERS_7_8_10_11 ||
                    iField == ID_FOUR_NUMBERS_8_9_11_12 ||
                    iField == ID_FOUR_NUMBERS_10_11_13_14 ||
                    iField == ID_FOUR_NUMBERS_11_12_14_15 ||

                    iField == ID_SIX_NUMBERS_7_8_9_10_11_12 ||
                    iField == ID_SIX_NUMBERS_10_11_12_13_14_15 ||

                    iField == ID_DOWN_BET_1_TO_18 ||
                    iField == ID_DOWN_BET_ODD ||
                    iField == ID_DOWN_BET_BLACK ||

                    iField == ID_UP_BET_1ST_12 ||

                    iField == ID_RIGHT_BET_2_TO_1_MIDDLE
                    )
                {
                    return true;
                }
                break;

            case 12:
                if (iField == ID_TWO_NUMBERS_HORIZONTAL_11_12 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_9_12 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_12_15 ||

                    iField == ID_THREE_NUMBERS_10_11_12 ||

                    iField == ID_FOUR_NUMBERS_8_9_11_12 ||
                    iField == ID_FOUR_NUMBERS_11_12_14_15 ||

                    iField == ID_SIX_NUMBERS_7_8_9_10_11_12 ||
                    iField == ID_SIX_NUMBERS_10_11_12_13_14_15 ||

                    iField == ID_DOWN_BET_1_TO_18 ||
                    iField == ID_DOWN_BET_EVEN ||
                    iField == ID_DOWN_BET_RED ||

                    iField == ID_UP_BET_1ST_12 ||

                    iField == ID_RIGHT_BET_2_TO_1_TOP
                    )
                {
                    return true;
                }
                break;

            case 13:
                if (iField == ID_TWO_NUMBERS_HORIZONTAL_13_14 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_10_13 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_13_16 ||

                    iField == ID_THREE_NUMBERS_13_14_15 ||

                    iField == ID_FOUR_NUMBERS_10_11_13_14 ||
                    iField == ID_FOUR_NUMBERS_13_14_16_17 ||

                    iField == ID_SIX_NUMBERS_10_11_12_13_14_15 ||
                    iField == ID_SIX_NUMBERS_13_14_15_16_17_18 ||

                    iField == ID_DOWN_BET_1_TO_18 ||
                    iField == ID_DOWN_BET_ODD ||
                    iField == ID_DOWN_BET_BLACK ||

                    iField == ID_UP_BET_2ND_12 ||

                    iField == ID_RIGHT_BET_2_TO_1_BOTTOM
                    )
                {
                    return true;
                }
                break;

            // 14 is in the centre column, with entries EVEN and RED.
            case 14:
                if (iField == ID_TWO_NUMBERS_HORIZONTAL_13_14 ||
                    iField == ID_TWO_NUMBERS_HORIZONTAL_14_15 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_11_14 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_14_17 ||

                    iField == ID_THREE_NUMBERS_13_14_15 ||

                    iField == ID_FOUR_NUMBERS_10_11_13_14 ||
                    iField == ID_FOUR_NUMBERS_11_12_14_15 ||
                    iField == ID_FOUR_NUMBERS_13_14_16_17 ||
                    iField == ID_FOUR_NUMBERS_14_15_17_18 ||

                    iField == ID_SIX_NUMBERS_10_11_12_13_14_15 ||
                    iField == ID_SIX_NUMBERS_13_14_15_16_17_18 ||

                    iField == ID_DOWN_BET_1_TO_18 ||
                    iField == ID_DOWN_BET_EVEN ||
                    iField == ID_DOWN_BET_RED ||

                    iField == ID_UP_BET_2ND_12 ||

                    iField == ID_RIGHT_BET_2_TO_1_MIDDLE
                    )
                {
                    return true;
                }
                break;

            // 15 is in the top column, with entries ODD and BLACK and dozen 2ND_12.
            case 15:
                if (iField == ID_TWO_NUMBERS_HORIZONTAL_14_15 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_12_15 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_15_18 ||

                    iField == ID_THREE_NUMBERS_13_14_15 ||

                    iField == ID_FOUR_NUMBERS_11_12_14_15 ||
                    iField == ID_FOUR_NUMBERS_14_15_17_18 ||

                    iField == ID_SIX_NUMBERS_10_11_12_13_14_15 ||
                    iField == ID_SIX_NUMBERS_13_14_15_16_17_18 ||

                    iField == ID_DOWN_BET_1_TO_18 ||
                    iField == ID_DOWN_BET_ODD ||
                    iField == ID_DOWN_BET_BLACK ||

                    iField == ID_UP_BET_2ND_12 ||

                    iField == ID_RIGHT_BET_2_TO_1_TOP
                    )
                {
                    return true;
                }
                break;

            // 16 is in the bottom column, with entries EVEN and RED.
            case 16:
                if (iField == ID_TWO_NUMBERS_HORIZONTAL_16_17 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_13_16 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_16_19 ||

                    iField == ID_THREE_NUMBERS_16_17_18 ||

                    iField == ID_FOUR_NUMBERS_13_14_16_17 ||
                    iField == ID_FOUR_NUMBERS_16_17_19_20 ||

                    iField == ID_SIX_NUMBERS_13_14_15_16_17_18 ||
                    iField == ID_SIX_NUMBERS_16_17_18_19_20_21 ||

                    iField == ID_DOWN_BET_1_TO_18 ||
                    iField == ID_DOWN_BET_EVEN ||
                    iField == ID_DOWN_BET_RED ||

                    iField == ID_UP_BET_2ND_12 ||

                    iField == ID_RIGHT_BET_2_TO_1_BOTTOM
                    )
                {
                    return true;
                }
                break;

            // 17 is in the centre column, ODD and BLACK; its corner 17_18_20_21 crosses from the
            // low half into 19..36.
            case 17:
                if (iField == ID_TWO_NUMBERS_HORIZONTAL_16_17 ||
                    iField == ID_TWO_NUMBERS_HORIZONTAL_17_18 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_14_17 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_17_20 ||

                    iField == ID_THREE_NUMBERS_16_17_18 ||

                    iField == ID_FOUR_NUMBERS_13_14_16_17 ||
                    iField == ID_FOUR_NUMBERS_14_15_17_18 ||
                    iField == ID_FOUR_NUMBERS_16_17_19_20 ||
                    iField == ID_FOUR_NUMBERS_17_18_20_21 ||

                    iField == ID_SIX_NUMBERS_13_14_15_16_17_18 ||
                    iField == ID_SIX_NUMBERS_16_17_18_19_20_21 ||

                    iField == ID_DOWN_BET_1_TO_18 ||
                    iField == ID_DOWN_BET_ODD ||
                    iField == ID_DOWN_BET_BLACK ||

                    iField == ID_UP_BET_2ND_12 ||

                    iField == ID_RIGHT_BET_2_TO_1_MIDDLE
                    )
                {
                    return true;
                }
                break;

            // 18 is the last number attached to DOWN_BET_1_TO_18, with entries EVEN, RED and
            // column TOP.
            case 18:
                if (iField == ID_TWO_NUMBERS_HORIZONTAL_17_18 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_15_18 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_18_21 ||

                    iField == ID_THREE_NUMBERS_16_17_18 ||

                    iField == ID_FOUR_NUMBERS_14_15_17_18 ||
                    iField == ID_FOUR_NUMBERS_17_18_20_21 ||

                    iField == ID_SIX_NUMBERS_13_14_15_16_17_18 ||
                    iField == ID_SIX_NUMBERS_16_17_18_19_20_21 ||


                    iField == ID_DOWN_BET_1_TO_18 ||
                    iField == ID_DOWN_BET_EVEN ||
                    iField == ID_DOWN_BET_RED ||

                    iField == ID_UP_BET_2ND_12 ||

                    iField == ID_RIGHT_BET_2_TO_1_TOP
                    )
                {
                    return true;
                }
                break;

            // From 19 onward, the lists name DOWN_BET_19_TO_36 instead of 1_TO_18; 19 itself is
            // ODD, RED and in column BOTTOM.
            case 19:
                if (iField == ID_TWO_NUMBERS_HORIZONTAL_19_20 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_16_19 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_19_22 ||

                    iField == ID_THREE_NUMBERS_19_20_21 ||

                    iField == ID_FOUR_NUMBERS_16_17_19_20 ||
                    iField == ID_FOUR_NUMBERS_19_20_22_23 ||

                    iField == ID_SIX_NUMBERS_16_17_18_19_20_21 ||
                    iField == ID_SIX_NUMBERS_19_20_21_22_23_24 ||

                    iField == ID_DOWN_BET_19_TO_36 ||
                    iField == ID_DOWN_BET_ODD ||
                    iField == ID_DOWN_BET_RED ||

                    iField == ID_UP_BET_2ND_12 ||

                    iField == ID_RIGHT_BET_2_TO_1_BOTTOM
                    )
                {
                    return true;
                }
                break;

            // 20 is in the centre column, EVEN and BLACK, and still in 2ND_12.
            case 20:
                if (iField == ID_TWO_NUMBERS_HORIZONTAL_19_20 ||
                    iField == ID_TWO_NUMBERS_HORIZONTAL_20_21 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_17_20 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_20_23 ||

                    iField == ID_THREE_NUMBERS_19_20_21 ||

                    iField == ID_FOUR_NUMBERS_16_17_19_20 ||
                    iField == ID_FOUR_NUMBERS_17_18_20_21 ||
                    iField == ID_FOUR_NUMBERS_19_20_22_23 ||
                    iField == ID_FOUR_NUMBERS_20_21_23_24 ||

                    iField == ID_SIX_NUMBERS_16_17_18_19_20_21 ||
                    iField == ID_SIX_NUMBERS_19_20_21_22_23_24 ||

                    iField == ID_DOWN_BET_19_TO_36 ||
                    iField == ID_DOWN_BET_EVEN ||
                    iField == ID_DOWN_BET_BLACK ||

                    iField == ID_UP_BET_2ND_12 ||

                    iField == ID_RIGHT_BET_2_TO_1_MIDDLE
                    )
                {
                    return true;
                }
                break;

            // 21 is in the top column, with entries ODD and RED.
            case 21:
                if (iField == ID_TWO_NUMBERS_HORIZONTAL_20_21 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_18_21 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_21_24 ||

                    iField == ID_THREE_NUMBERS_19_20_21 ||

                    iField == ID_FOUR_NUMBERS_17_18_20_21 ||
                    iField == ID_FOUR_NUMBERS_20_21_23_24 ||

                    iField == ID_SIX_NUMBERS_16_17_18_19_20_21 ||
                    iField == ID_SIX_NUMBERS_19_20_21_22_23_24 ||

                    iField == ID_DOWN_BET_19_TO_36 ||
                    iField == ID_DOWN_BET_ODD ||
                    iField == ID_DOWN_BET_RED ||

                    iField == ID_UP_BET_2ND_12 ||

                    iField == ID_RIGHT_BET_2_TO_1_TOP
                    )
                {
                    return true;
                }
                break;

            // 22 is in the bottom column, with entries EVEN and BLACK.
            case 22:
                if (iField == ID_TWO_NUMBERS_HORIZONTAL_22_23 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_19_22 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_22_25 ||

                    iField == ID_THREE_NUMBERS_22_23_24 ||

                    iField == ID_FOUR_NUMBERS_19_20_22_23 ||
                    iField == ID_FOUR_NUMBERS_22_23_25_26 ||

                    iField == ID_SIX_NUMBERS_19_20_21_22_23_24 ||
                    iField == ID_SIX_NUMBERS_22_23_24_25_26_27 ||

                    iField == ID_DOWN_BET_19_TO_36 ||
                    iField == ID_DOWN_BET_EVEN ||
                    iField == ID_DOWN_BET_BLACK ||

                    iField == ID_UP_BET_2ND_12 ||

                    iField == ID_RIGHT_BET_2_TO_1_BOTTOM
                    )
                {
                    return true;
                }
                break;

            // 23 is in the centre column, ODD and RED, with four corners from 19_20_22_23 through
            // 23_24_26_27.
            case 23:
                if (iField == ID_TWO_NUMBERS_HORIZONTAL_22_23 ||
                    iField == ID_TWO_NUMBERS_HORIZONTAL_23_24 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_20_23 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_23_26 ||

                    iField == ID_THREE_NUMBERS_22_23_24 ||

                    iField == ID_FOUR_NUMBERS_19_20_22_23 ||
                    iField == ID_FOUR_NUMBERS_20_21_23_24 ||
                    iField == ID_FOUR_NUMBERS_22_23_25_26 ||
                    iField == ID_FOUR_NUMBERS_23_24_26_27 ||

                    iField == ID_SIX_NUMBERS_19_20_21_22_23_24 ||
                    iField == ID_SIX_NUMBERS_22_23_24_25_26_27 ||

                    iField == ID_DOWN_BET_19_TO_36 ||
                    iField == ID_DOWN_BET_ODD ||
                    iField == ID_DOWN_BET_RED ||

                    iField == ID_UP_BET_2ND_12 ||

                    iField == ID_RIGHT_BET_2_TO_1_MIDDLE
                    )
                {
                    return true;
                }
                break;

            case 24:
                if (iField == ID_TWO_NUMBERS_HORIZONTAL_23_24 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_21_24 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_24_27 ||

                    iField == ID_THREE_NUMBERS_22_23_24 ||

                    iField == ID_FOUR_NUMBERS_20_21_23_24 ||
                    iField == ID_FOUR_NUMBERS_23_24_26_27 ||

                    iField == ID_SIX_NUMBERS_19_20_21_22_23_24 ||
                    iField == ID_SIX_NUMBERS_22_23_24_25_26_27 ||

                    iField == ID_DOWN_BET_19_TO_36 ||
                    iField == ID_DOWN_BET_EVEN ||
                    iField == ID_DOWN_BET_BLACK ||

                    iField == ID_UP_BET_2ND_12 ||

                    iField == ID_RIGHT_BET_2_TO_1_TOP
                    )
                {
                    return true;
                }
                break;


            // 25 opens 3RD_12, with entries ODD, RED and column BOTTOM.
            case 25:
                if (iField == ID_TWO_NUMBERS_HORIZONTAL_25_26 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_22_25 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_25_28 ||

                    iField == ID_THREE_NUMBERS_25_26_27 ||

                    iField == ID_FOUR_NUMBERS_22_23_25_26 ||
                    iField == ID_FOUR_NUMBERS_25_26_28_29 ||

                    iField == ID_SIX_NUMBERS_22_23_24_25_26_27 ||
                    iField == ID_SIX_NUMBERS_25_26_27_28_29_30 ||

                    iField == ID_DOWN_BET_19_TO_36 ||
                    iField == ID_DOWN_BET_ODD ||
                    iField == ID_DOWN_BET_RED ||

                    iField == ID_UP_BET_3RD_12 ||

                    iField == ID_RIGHT_BET_2_TO_1_BOTTOM
                    )
                {
                    return true;
                }
                break;

            // 26 is in the centre column, with entries EVEN and BLACK.
            case 26:
                if (iField == ID_TWO_NUMBERS_HORIZONTAL_25_26 ||
                    iField == ID_TWO_NUMBERS_HORIZONTAL_26_27 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_23_26 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_26_29 ||

                    iField == ID_THREE_NUMBERS_25_26_27 ||

                    iField == ID_FOUR_NUMBERS_22_23_25_26 ||
                    iField == ID_FOUR_NUMBERS_23_24_26_27 ||
                    iField == ID_FOUR_NUMBERS_25_26_28_29 ||
                    iField == ID_FOUR_NUMBERS_26_27_29_30 ||

                    iField == ID_SIX_NUMBERS_22_23_24_25_26_27 ||
                    iField == ID_SIX_NUMBERS_25_26_27_28_29_30 ||

                    iField == ID_DOWN_BET_19_TO_36 ||
                    iField == ID_DOWN_BET_EVEN ||
                    iField == ID_DOWN_BET_BLACK ||

                    iField == ID_UP_BET_3RD_12 ||

                    iField == ID_RIGHT_BET_2_TO_1_MIDDLE
                    )
                {
                    return true;
                }
                break;

            // 27 is in the top column, with entries ODD and RED.
            case 27:
                if (iField == ID_TWO_NUMBERS_HORIZONTAL_26_27 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_24_27 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_27_30 ||

                    iField == ID_THREE_NUMBERS_25_26_27 ||

                    iField == ID_FOUR_NUMBERS_23_24_26_27 ||
                    iField == ID_FOUR_NUMBERS_26_27_29_30 ||

                    iField == ID_SIX_NUMBERS_22_23_24_25_26_27 ||
                    iField == ID_SIX_NUMBERS_25_26_27_28_29_30 ||

                    iField == ID_DOWN_BET_19_TO_36 ||
                    iField == ID_DOWN_BET_ODD ||
                    iField == ID_DOWN_BET_RED ||

                    iField == ID_UP_BET_3RD_12 ||

                    iField == ID_RIGHT_BET_2_TO_1_TOP
                    )
                {
                    return true;
                }
                break;


            // 28 is in the bottom column, with entries EVEN and BLACK.
            case 28:
                if (iField == ID_TWO_NUMBERS_HORIZONTAL_28_29 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_25_28 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_28_31 ||

                    iField == ID_THREE_NUMBERS_28_29_30 ||

                    iField == ID_FOUR_NUMBERS_25_26_28_29 ||
                    iField == ID_FOUR_NUMBERS_28_29_31_32 ||

                    iField == ID_SIX_NUMBERS_25_26_27_28_29_30 ||
                    iField == ID_SIX_NUMBERS_28_29_30_31_32_33 ||

                    iField == ID_DOWN_BET_19_TO_36 ||
                    iField == ID_DOWN_BET_EVEN ||
                    iField == ID_DOWN_BET_BLACK ||

                    iField == ID_UP_BET_3RD_12 ||

                    iField == ID_RIGHT_BET_2_TO_1_BOTTOM
                    )
                {
                    return true;
                }
                break;

            // 29 is in the centre column, with entries ODD and BLACK.
            case 29:
                if (iField == ID_TWO_NUMBERS_HORIZONTAL_28_29 ||
                    iField == ID_TWO_NUMBERS_HORIZONTAL_29_30 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_26_29 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_29_32 ||

                    iField == ID_THREE_NUMBERS_28_29_30 ||

                    iField == ID_FOUR_NUMBERS_25_26_28_29 ||
                    iField == ID_FOUR_NUMBERS_26_27_29_30 ||
                    iField == ID_FOUR_NUMBERS_28_29_31_32 ||
                    iField == ID_FOUR_NUMBERS_29_30_32_33 ||

                    iField == ID_SIX_NUMBERS_25_26_27_28_29_30 ||
                    iField == ID_SIX_NUMBERS_28_29_30_31_32_33 ||

                    iField == ID_DOWN_BET_19_TO_36 ||
                    iField == ID_DOWN_BET_ODD ||
                    iField == ID_DOWN_BET_BLACK ||

                    iField == ID_UP_BET_3RD_12 ||

                    iField == ID_RIGHT_BET_2_TO_1_MIDDLE
                    )
                {
                    return true;
                }
                break;


            // 30 is in the top column, with entries EVEN and RED.
            case 30:
                if (iField == ID_TWO_NUMBERS_HORIZONTAL_29_30 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_27_30 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_30_33 ||

                    iField == ID_THREE_NUMBERS_28_29_30 ||

                    iField == ID_FOUR_NUMBERS_26_27_29_30 ||
                    iField == ID_FOUR_NUMBERS_29_30_32_33 ||

                    iField == ID_SIX_NUMBERS_25_26_27_28_29_30 ||
                    iField == ID_SIX_NUMBERS_28_29_30_31_32_33 ||

                    iField == ID_DOWN_BET_19_TO_36 ||
                    iField == ID_DOWN_BET_EVEN ||
                    iField == ID_DOWN_BET_RED ||

                    iField == ID_UP_BET_3RD_12 ||

                    iField == ID_RIGHT_BET_2_TO_1_TOP
                    )
                {
                    return true;
                }
                break;

            // 31 is in the bottom column, ODD and BLACK; its upward vertical split 31_34 is one of
            // the last three vertical splits.
            case 31:
                if (iField == ID_TWO_NUMBERS_HORIZONTAL_31_32 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_28_31 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_31_34 ||

                    iField == ID_THREE_NUMBERS_31_32_33 ||

                    iField == ID_FOUR_NUMBERS_28_29_31_32 ||
                    iField == ID_FOUR_NUMBERS_31_32_34_35 ||

                    iField == ID_SIX_NUMBERS_28_29_30_31_32_33 ||
                    iField == ID_SIX_NUMBERS_31_32_33_34_35_36 ||

                    iField == ID_DOWN_BET_19_TO_36 ||
                    iField == ID_DOWN_BET_ODD ||
                    iField == ID_DOWN_BET_BLACK ||

                    iField == ID_UP_BET_3RD_12 ||

                    iField == ID_RIGHT_BET_2_TO_1_BOTTOM
                    )
                {
                    return true;
                }
                break;

            // 32 is in the centre column, EVEN and RED, with four corners up to 32_33_35_36.
            case 32:
                if (iField == ID_TWO_NUMBERS_HORIZONTAL_31_32 ||
                    iField == ID_TWO_NUMBERS_HORIZONTAL_32_33 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_29_32 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_32_35 ||

                    iField == ID_THREE_NUMBERS_31_32_33 ||

                    iField == ID_FOUR_NUMBERS_28_29_31_32 ||
                    iField == ID_FOUR_NUMBERS_29_30_32_33 ||
                    iField == ID_FOUR_NUMBERS_31_32_34_35 ||
                    iField == ID_FOUR_NUMBERS_32_33_35_36 ||

                    iField == ID_SIX_NUMBERS_28_29_30_31_32_33 ||
                    iField == ID_SIX_NUMBERS_31_32_33_34_35_36 ||

                    iField == ID_DOWN_BET_19_TO_36 ||
                    iField == ID_DOWN_BET_EVEN ||
                    iField == ID_DOWN_BET_RED ||

                    iField == ID_UP_BET_3RD_12 ||

                    iField == ID_RIGHT_BET_2_TO_1_MIDDLE
                    )
                {
                    return true;
                }
                break;

            // 33 is in the top column, ODD and BLACK; 33_36 is the highest vertical split.
            case 33:
                if (iField == ID_TWO_NUMBERS_HORIZONTAL_32_33 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_30_33 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_33_36 ||

                    iField == ID_THREE_NUMBERS_31_32_33 ||

                    iField == ID_FOUR_NUMBERS_29_30_32_33 ||
                    iField == ID_FOUR_NUMBERS_32_33_35_36 ||

                    iField == ID_SIX_NUMBERS_28_29_30_31_32_33 ||
                    iField == ID_SIX_NUMBERS_31_32_33_34_35_36 ||

                    iField == ID_DOWN_BET_19_TO_36 ||
                    iField == ID_DOWN_BET_ODD ||
                    iField == ID_DOWN_BET_BLACK ||

                    iField == ID_UP_BET_3RD_12 ||

                    iField == ID_RIGHT_BET_2_TO_1_TOP
                    )
                {
                    return true;
                }
                break;

            // 34 is in the last row, so it has no vertical split above it and only one corner and
            // one six-line (31..36); its entries say EVEN, RED and column BOTTOM.
            case 34:
                if (iField == ID_TWO_NUMBERS_HORIZONTAL_34_35 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_31_34 ||

                    iField == ID_THREE_NUMBERS_34_35_36 ||

                    iField == ID_FOUR_NUMBERS_31_32_34_35 ||

                    iField == ID_SIX_NUMBERS_31_32_33_34_35_36 ||

                    iField == ID_DOWN_BET_19_TO_36 ||
                    iField == ID_DOWN_BET_EVEN ||
                    iField == ID_DOWN_BET_RED ||

                    iField == ID_UP_BET_3RD_12 ||

                    iField == ID_RIGHT_BET_2_TO_1_BOTTOM
                    )
                {
                    return true;
                }
                break;


            // 35 is the last-row centre number, with two horizontal splits and two corners but a
            // single vertical split 32_35; its entries say ODD, BLACK and column MIDDLE.
            case 35:
                if (iField == ID_TWO_NUMBERS_HORIZONTAL_34_35 ||
                    iField == ID_TWO_NUMBERS_HORIZONTAL_35_36 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_32_35 ||

                    iField == ID_THREE_NUMBERS_34_35_36 ||

                    iField == ID_FOUR_NUMBERS_31_32_34_35 ||
                    iField == ID_FOUR_NUMBERS_32_33_35_36 ||

                    iField == ID_SIX_NUMBERS_31_32_33_34_35_36 ||

                    iField == ID_DOWN_BET_19_TO_36 ||
                    iField == ID_DOWN_BET_ODD ||
                    iField == ID_DOWN_BET_BLACK ||

                    iField == ID_UP_BET_3RD_12 ||

                    iField == ID_RIGHT_BET_2_TO_1_MIDDLE
                    )
                {
                    return true;
                }
                break;

            // 36 is the end of the grid and mirrors 34, with one horizontal split, one vertical
            // split, one corner and one six-line; its entries say EVEN, RED and column TOP.
            case 36:
                if (iField == ID_TWO_NUMBERS_HORIZONTAL_35_36 ||
                    iField == ID_TWO_NUMBERS_VERTICAL_33_36 ||

                    iField == ID_THREE_NUMBERS_34_35_36 ||

                    iField == ID_FOUR_NUMBERS_32_33_35_36 ||

                    iField == ID_SIX_NUMBERS_31_32_33_34_35_36 ||

                    iField == ID_DOWN_BET_19_TO_36 ||
                    iField == ID_DOWN_BET_EVEN ||
                    iField == ID_DOWN_BET_RED ||

                    iField == ID_UP_BET_3RD_12 ||

                    iField == ID_RIGHT_BET_2_TO_1_TOP
                    )
                {
                    return true;
                }
                break;

        }

        // Reached when the number's list held no matching ID, or when iNumber had no case at all,
        // as for negative values or anything above 36.
        return false;
    }

    public enum StepType
    {
        None,
        PlaceChip,
        Double
    }

    /// <summary>
    /// Returns the total a chip on iField pays: the field's multiplier times
    /// Chips.CHIP_VALUE[iChipValueId]. The multipliers are gross returns that include the stake, so
    /// 36 on a single number is 35-to-1 plus the chip, and 2 on an even-money bet is 1-to-1 plus
    /// the chip. Example: a chip worth 10 on ID 40 (split 5_6) gets 18 and returns 180. This method
    /// does not test whether iField covers the result; IsSelectedFieldNumber does that.
    /// </summary>
    public static int GetWinValue(int iField, int iChipValueId)
    {
        // Stays 0 when no branch matches, which for this ladder happens only for IDs below 0 or
        // above 153, since 0..153 are fully covered by the branches below.
        int iMul = 0;

        // One number bet
        if (iField >= 0 && iField <= 36)
            iMul = 36;

        // Outside bet 1 to 18 / 19 to 36
        else if (iField == Bets.ID_DOWN_BET_1_TO_18 || iField == Bets.ID_DOWN_BET_19_TO_36)
            iMul = 2;

        // Outside bet even / odd
        else if (iField == Bets.ID_DOWN_BET_EVEN || iField == Bets.ID_DOWN_BET_ODD)
            iMul = 2;
        
        // Outside bet red / black
        else if (iField == Bets.ID_DOWN_BET_RED || iField == Bets.ID_DOWN_BET_BLACK)
            iMul = 2;
        
        // Outside bet 3rds of 12 (the 1st, 2nd and 3rd Dozen)
        else if (iField == Bets.ID_UP_BET_1ST_12 || iField == Bets.ID_UP_BET_2ND_12 || iField == Bets.ID_UP_BET_3RD_12)
            iMul = 3;
        
        // Outside bet 2to1
        else if (iField == Bets.ID_RIGHT_BET_2_TO_1_BOTTOM || iField == Bets.ID_RIGHT_BET_2_TO_1_MIDDLE || iField == Bets.ID_RIGHT_BET_2_TO_1_TOP)
            iMul = 3;
        
        // Two Numbers Horizontal 
        else if (iField >= Bets.ID_TWO_NUMBERS_HORIZONTAL_1_2 && iField <= Bets.ID_TWO_NUMBERS_HORIZONTAL_35_36)
            iMul = 18;
        
        // Two Numbers Vertical 
        else if (iField >= Bets.ID_TWO_NUMBERS_VERTICAL_1_4 && iField <= Bets.ID_TWO_NUMBERS_VERTICAL_33_36)
            iMul = 18;

        // Three Numbers
        else if (iField >= Bets.ID_THREE_NUMBERS_1_2_3 && iField <= Bets.ID_THREE_NUMBERS_34_35_36)
            iMul = 12;

        // Four Numbers
        else if (iField >= Bets.ID_FOUR_NUMBERS_1_2_4_5 && iField <= Bets.ID_FOUR_NUMBERS_32_33_35_36)
            iMul = 9;

        // Six Numbers
        else if (iField >= Bets.ID_SIX_NUMBERS_1_2_3_4_5_6 && iField <= Bets.ID_SIX_NUMBERS_31_32_33_34_35_36)
            iMul = 6;

        // Trios
        else if (iField == Bets.ID_TRIO_0_1_2 || iField == Bets.ID_TRIO_0_2_3)
            iMul = 12;

        // First Four
        else if (iField == Bets.ID_FIRST_FOUR)
            iMul = 9;

        // The chip value is read only for a recognised field, so an unknown field returns 0
        // without touching Chips.CHIP_VALUE.
        if (iMul > 0)
        {
            // iChipValueId is an index into Chips.CHIP_VALUE, not an amount, so the amount paid
            // depends on what that entry holds.
            return (iMul * Chips.CHIP_VALUE[iChipValueId]);
        }

        return 0;
    }

    /// <summary>
    /// Runs the same ladder as GetWinValue but returns the bare multiplier, e.g. 9 for ID 141
    /// (First Four) or 3 for any dozen or column. Because the two ladders are written out
    /// separately, any payout change must be made in both for GetWinValue to stay equal to this
    /// value times the chip value.
    /// </summary>
    public static int GetMultiplier(int iField, int iChipValueId)
    {
        // The branches are tested in order, but their ranges do not overlap, so each ID from 0 to
        // 153 matches exactly one branch.
        int iMul = 0;

        // One number bet
        if (iField >= 0 && iField <= 36)
            iMul = 36;

        // Outside bet 1 to 18 / 19 to 36
        else if (iField == Bets.ID_DOWN_BET_1_TO_18 || iField == Bets.ID_DOWN_BET_19_TO_36)
            iMul = 2;

        // Outside bet even / odd
        else if (iField == Bets.ID_DOWN_BET_EVEN || iField == Bets.ID_DOWN_BET_ODD)
            iMul = 2;

        // Outside bet red / black
        else if (iField == Bets.ID_DOWN_BET_RED || iField == Bets.ID_DOWN_BET_BLACK)
            iMul = 2;

        // Outside bet 3rds of 12 (the 1st, 2nd and 3rd Dozen)
        else if (iField == Bets.ID_UP_BET_1ST_12 || iField == Bets.ID_UP_BET_2ND_12 || iField == Bets.ID_UP_BET_3RD_12)
            iMul = 3;

        // Outside bet 2to1
        else if (iField == Bets.ID_RIGHT_BET_2_TO_1_BOTTOM || iField == Bets.ID_RIGHT_BET_2_TO_1_MIDDLE || iField == Bets.ID_RIGHT_BET_2_TO_1_TOP)
            iMul = 3;

        // Two Numbers Horizontal 
        else if (iField >= Bets.ID_TWO_NUMBERS_HORIZONTAL_1_2 && iField <= Bets.ID_TWO_NUMBERS_HORIZONTAL_35_36)
            iMul = 18;

        // Two Numbers Vertical 
        else if (iField >= Bets.ID_TWO_NUMBERS_VERTICAL_1_4 && iField <= Bets.ID_TWO_NUMBERS_VERTICAL_33_36)
            iMul = 18;

        // Three Numbers
        else if (iField >= Bets.ID_THREE_NUMBERS_1_2_3 && iField <= Bets.ID_THREE_NUMBERS_34_35_36)
            iMul = 12;

        // Four Numbers
        else if (iField >= Bets.ID_FOUR_NUMBERS_1_2_4_5 && iField <= Bets.ID_FOUR_NUMBERS_32_33_35_36)
            iMul = 9;

        // Six Numbers
        else if (iField >= Bets.ID_SIX_NUMBERS_1_2_3_4_5_6 && iField <= Bets.ID_SIX_NUMBERS_31_32_33_34_35_36)
            iMul = 6;

        // Trios
        else if (iField == Bets.ID_TRIO_0_1_2 || iField == Bets.ID_TRIO_0_2_3)
            iMul = 12;

        // First Four
        else if (iField == Bets.ID_FIRST_FOUR)
            iMul = 9;

        // A result of 0 means the field ID lies outside 0..153.
        return iMul;
    }

}
