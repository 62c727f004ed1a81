// GameDataEditor-generated schema names.
namespace GameDataEditor
{
    public class GDESchemaKeys
    {
        public const string Game_IllustData = "Game_IllustData";
        public const string Game_LevelInfo = "Game_LevelInfo";
        public const string Game_Promotion = "Game_Promotion";
        public const string Game_StoryReviewData = "Game_StoryReviewData";
        public const string User_AchievementItem = "User_AchievementItem";
        public const string User_CharacterJournalItem = "User_CharacterJournalItem";
        public const string User_LondonJournalItem = "User_LondonJournalItem";
        public const string User_QuestJournalItemInfo = "User_QuestJournalItemInfo";
    }
}
