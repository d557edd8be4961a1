public enum StatisticsKind { PHP }
