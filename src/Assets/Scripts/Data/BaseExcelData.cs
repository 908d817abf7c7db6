using UnityEngine;

/// <summary>
/// Excelから作る設定データの基底 (Resources/Data のアセット)
/// </summary>
public class BaseExcelData : ScriptableObject
{
}
