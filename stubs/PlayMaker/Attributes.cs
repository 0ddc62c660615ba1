// Stand-in for PlayMaker's action attributes and ActionCategory enum (the plug-in cannot be had): editor metadata only.
using System;

namespace HutongGames.PlayMaker
{
    // Only the categories the project names; it also casts plain numbers to this enum.
    public enum ActionCategory
    {
        Application,
        Audio,
        GameObject,
        GUI,
        Logic,
        Material,
        Resources,
        ScriptControl,
        StateMachine,
        Storage
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActionCategoryAttribute : Attribute
    {
        public readonly string Category;

        public ActionCategoryAttribute(string category)
        {
            Category = category;
        }

        public ActionCategoryAttribute(ActionCategory category)
        {
            Category = category.ToString();
        }
    }

    public sealed class TooltipAttribute : Attribute
    {
        public readonly string Text;

        public TooltipAttribute(string text)
        {
            Text = text;
        }
    }

    public sealed class HelpUrlAttribute : Attribute
    {
        public readonly string Url;

        public HelpUrlAttribute(string url)
        {
            Url = url;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RequiredFieldAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class CheckForComponentAttribute : Attribute
    {
        public readonly Type Type;

        public CheckForComponentAttribute(Type type)
        {
            Type = type;
        }
    }
}
