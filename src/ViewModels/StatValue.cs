/*
 * Pairs a statistic type with a double value in an immutable record.
 */
namespace GALMEZA.UI.Wpf.ViewModels;

/// <summary>
/// Equality compares both Type and Value, not the reference.
/// </summary>
public record StatValue(StatisticTypeEnum Type, double Value);
