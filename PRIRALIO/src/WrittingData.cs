/*
 * Hands a DLMS value to an input form and packs the form's output back into DLMS format. A
 * non-empty format string is split on '&': its first field picks a generic text, list, number or
 * date form and the remaining fields configure it. An empty format string lets the numeric id pick
 * a purpose-built form instead. Each branch sets result, and many custom branches also replace
 * dataKind with 99 before PackDlmsFormatData builds the returned string. Several custom branches
 * return the form output unchanged, without packing, when it equals the incoming data.
 */
using System;
using System.Collections.Generic;
using StaticProcedureLib;

namespace PRIRALIO
{
    class WrittingData
    {
        /// <summary>
        /// Returns the packed form output. For some ids it instead returns the raw form output when
        /// that matches data. scaler is used only by the Number branch, unit is passed only to the
        /// number form, and id is consulted only when dataFormatString is empty.
        /// </summary>
        public string ShowDlmsFrom(string data, int dataKind, string dataFormatString, int scaler, int id, string unit)
        {
            FormatData formatData = new FormatData();
            string detailData = "";
            string result = "";
            // An empty format string selects the id-based custom forms below.
            if (dataFormatString != "")
            {
                // The fields after the kind must exist for the chosen kind, or indexing tmp
                // throws. For example, "Number&2&0&9999" gives decimalPlaces 2, minValue 0 and
                // maxValue 9999. A kind not listed in the switch leaves result empty, and that
                // empty string is still packed.
                string[] tmp = dataFormatString.Split('&');
                switch (tmp[0])
                {
                    case "AscIIText":
                        WritingDataForm.DlmsForm_AscIITextInput form0 = new WritingDataForm.DlmsForm_AscIITextInput();
                        // Convert.ToInt16 throws on non-numeric text, so tmp[1] must be an integer
                        // for both text kinds.
                        form0.maxLen = Convert.ToInt16(tmp[1]);
                        form0.regexString = tmp[2];
                        // The incoming value goes through GetDetailData_DLMS before the form sees
                        // it. The List, Number, Date, daylight and date-and-time branches take the
                        // same step.
                        data = formatData.GetDetailData_DLMS(data);
                        result = form0.GetData(data);
                        break;
                    case "Text":
                        WritingDataForm.DlmsForm_TextInput form1 = new WritingDataForm.DlmsForm_TextInput();
                        form1.maxLen = Convert.ToInt16(tmp[1]);
                        form1.regexString = tmp[2];
                        data = formatData.GetDetailData_DLMS(data);
                        result = form1.GetData(data);
                        break;
                    case "List":
                        WritingDataForm.DlmsForm_ListInput form2 = new WritingDataForm.DlmsForm_ListInput();
                        form2.itemsTextList = tmp[1];
                        form2.itemsValueList = tmp[2];
                        data = formatData.GetDetailData_DLMS(data);
                        result = form2.GetData(data);
                        break;
                    case "Number":
                        WritingDataForm.DlmsForm_NumberInput form3 = new WritingDataForm.DlmsForm_NumberInput();
                        form3.decimalPlaces = Convert.ToInt16(tmp[1]);
                        form3.minValue = Convert.ToInt32(tmp[2]);
                        form3.maxValue = Convert.ToInt32(tmp[3]);
                        form3.unit = unit;
                        data = formatData.GetDetailData_DLMS(data);
                        // Converts the stored integer into the displayed value. For example, data
                        // "12345" with scaler -2 becomes 12345 * 10^-2 = 123.45. The data != ""
                        // check matters because Convert.ToInt64 throws on empty text. The stored
                        // value must be integer text.
                        if (scaler != 0 && data != "")
                        {
                            data = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
                        }
                        result = form3.GetData(data);
                        if (result != "")
                            result = (Convert.ToDouble(result)/Math.Pow(10,scaler)).ToString();
                        break;
                    case "Date":
                        WritingDataForm.DlmsForm_SelectDate form4 = new WritingDataForm.DlmsForm_SelectDate();
                        data = formatData.GetDetailData_DLMS(data);
                        result = form4.GetData(data);
                        break;
                }
            }
            //无格式，自定义界面
            else
            {
                string temp = "";
                // An id not listed below leaves result empty, which is then packed with the
                // caller's dataKind.
                switch (id)
                {
                    case 511001:   //Maximum Demand reset current values
                    case 511005:
                        WritingDataForm.DlmsForm_MaxLoadCtrl formMaxLoadCtrl = new WritingDataForm.DlmsForm_MaxLoadCtrl();
                        result = formMaxLoadCtrl.GetData(data);
                        // Replaces the caller's data kind, so this form's output is packed under
                        // kind 99 rather than the kind passed in.
                        dataKind = 99;
                        break;
                    case 500070:  //SendCommand 电能表MD周期
                        WritingDataForm.DlmsForm_MDIntervalAndNumber formMDIntervalAndNumber = new WritingDataForm.DlmsForm_MDIntervalAndNumber();
                        result = formMDIntervalAndNumber.GetData(data);
                        dataKind = 99;
                        break;
                    case 500071:  //SendCommand 读取CTPT
                        WritingDataForm.DlmsForm_CTPT formCTPT = new WritingDataForm.DlmsForm_CTPT();
                        result = formCTPT.GetData(data);
                        dataKind = 99;
                        break;
                    case 501008: //Disaplay Item Lists
                    case 501009: //Display Bill Item
                        WritingDataForm.DlmsForm_DisplayItems formDP = new WritingDataForm.DlmsForm_DisplayItems();
                        temp = formDP.GetData(data);
                        // If the form returns exactly the value it was given, that value is
                        // returned as-is and packing is skipped.
                        if (temp == data)
                            return temp;
                        // Cuts the output into 16-character records joined by '&'. For example, 48
                        // characters give three records and two separators. Characters beyond the
                        // last full 16-character block are dropped.
                        for (int k = 0; k < temp.Length / 16; k++)
                            result += temp.Substring(k * 16, 16) + "&";
                        // Removes the trailing '&' when at least one record was read: a result under
                        // 16 characters that differs from data leaves result empty.
                        if (result.Length > 0)
                            result = result.Substring(0, result.Length - 1);
                        break;
                    case 500041: //Snapshot list
                    case 500046:  //Scaler-Unit List
                    case 500047:
                    case 505000:
                    case 505001:
                    case 505002:
                    case 505003:
                    case 505004:
                    case 505005:
                    case 505006:
                    case 505007:
                    case 505008:
                    case 505009: 
                        // One form class serves every listed id and receives the id as text, so it
                        // can tell the lists apart.
                        WritingDataForm.DlmsForm_ProfileItems formProfile = new WritingDataForm.DlmsForm_ProfileItems(id.ToString());
                        temp = formProfile.GetData(data);
                        if (temp == data)
                            return temp;
                        // Same grouping as the display items, using 36-character records. For
                        // example, 72 characters give two records; a remainder under 36 characters
                        // is dropped.
                        for (int k = 0; k < temp.Length / 36; k++)
                            result += temp.Substring(k * 36, 36) + "&";
                        if (result.Length > 0)
                            result = result.Substring(0, result.Length - 1);
                        break;
                    case 600010://Active TOU Data
                    case 600011://Passive TOU Data
                        WritingDataForm.DlmsForm_TouData formTouData = new WritingDataForm.DlmsForm_TouData();
                        temp = formTouData.GetData(data);
                        if (temp == data)
                            return temp;
                      
                        // TOU output is kept whole rather than split into records, and is then
                        // packed under kind 99.
                        result = temp;
                        dataKind = 99;
                        break;
                    case 600013://Week Profile Name Table
                        WritingDataForm.DlmsForm_week_profile_table formweek_profile_table = new WritingDataForm.DlmsForm_week_profile_table();
                        temp = formweek_profile_table.GetData(data);
                        if (temp == data)
                            return temp;
                        result = temp;
                        dataKind = 99;
                        break;
                    case 600015://Season Profile
                        WritingDataForm.DlmsForm_season_profile formseason_profile = new WritingDataForm.DlmsForm_season_profile();
                        result = formseason_profile.GetData(data);
                        // Here the comparison is on result directly, with the same early return
                        // when the form output equals the input.
                        if (result == data)
                            return result;
                        dataKind = 99;
                        break;
                    case 500035://daylight            
                    case 500036://daylight
                        WritingDataForm.DlmsForm_daylight formdaylight = new WritingDataForm.DlmsForm_daylight();
                        // Daylight values are converted with GetDetailData_DLMS before the form
                        // sees them, unlike most other custom forms, which receive data unchanged.
                        data = formatData.GetDetailData_DLMS(data);
                        result = formdaylight.GetData(data);
                        break;
                    case 500034:   //Clock
                        WritingDataForm.DlmsForm_MeterClock formclock = new WritingDataForm.DlmsForm_MeterClock();
                        result = formclock.GetData(data);
                        // Only the exact output "******" switches the kind to 99; any other clock
                        // output keeps the caller's dataKind.
                        if (result == "******") dataKind = 99;
                        break;
                    case 600026:  // Special Days Table 
                        WritingDataForm.DlmsForm_Holiday formHoliday = new WritingDataForm.DlmsForm_Holiday();
                        result = formHoliday.GetData(data);
                        dataKind = 99;
                        break;
                    case 600020://Activate ssession recover period
                        WritingDataForm.DlmsForm_SelectDateAndTime formSelectDateAndTime = new WritingDataForm.DlmsForm_SelectDateAndTime();
                        data = formatData.GetDetailData_DLMS(data);
                        result = formSelectDateAndTime.GetData(data);
                        break;
                    case 500013:    //电能表Billing reset
                    case 500040://invoice day
                        // Both billing ids share one form; the caller's dataKind is kept.
                        WritingDataForm.DlmsForm_BillingDay formclock1 = new WritingDataForm.DlmsForm_BillingDay();
                        result = formclock1.GetData(data);
                        break;
                    case 500045:
                        WritingDataForm.DlmsForm_FunctionItems formFunItems = new WritingDataForm.DlmsForm_FunctionItems();
                        result = formFunItems.GetData(data);
                        break;
                    case 510000:  //IP设置
                        // The IP form output is packed under kind 99.
                        WritingDataForm.DlmsForm_IPAddress formIPAdress = new WritingDataForm.DlmsForm_IPAddress();
                        result = formIPAdress.GetData(data);
                        dataKind=99;
                        break;
                }
            }
            // Packs result with the final dataKind. That is the caller's kind in the generic
            // branches, and 99 wherever a custom branch overrode it.
            detailData = formatData.PackDlmsFormatData(result, dataKind);
            return detailData;
        }
    }
}
