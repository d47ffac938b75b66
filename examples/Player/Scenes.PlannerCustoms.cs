// Scene 1, custom blocks part: "Custom Handler" (CustomLogic) with its slots in the block menu's custom holder, the
// custom slot prefab, "Prompt Panel" with the remove prompt, and the pro-only brush shapes.
// Runs after PlannerCore and PlannerBlockMenu, whose objects it uses.
using System.Collections.Generic;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        static partial void PlannerCustoms()
        {
            Transform canvas = Host.Named("Canvas").transform;

            // The holder the slots go in: the block menu's, which InvDisplay shows for the customs kind.
            var holder = Host.Named("Custom Holder");

            var logic = Host.Child<CustomLogic>(canvas, "Custom Handler");
            logic.manager = Host.Named("Save Manager").GetComponent<XMLManager>();
            logic.customHolder = holder.transform;
            logic.notice = Host.Child<TextMeshProUGUI>(holder.transform, "Notice");
            logic.canvas = canvas;
            var thanks = Host.Prefab(new GameObject("Buy Notice", typeof(TextMeshProUGUI)));
            Host.Child<TextMeshProUGUI>(Host.Child(thanks.transform, "Shadow", typeof(Image)).transform, "Shadow Text");
            logic.prefab = thanks;
            // The pro tier's extra shapes sit in the brush settings beside the eight shapes every tier has.
            var settings = Host.Named("Brush Settings").transform;
            logic.proOnlyShapes = new List<GameObject> { Host.Child(settings, "Pro Shapes", typeof(Image)) };

            // The slot prefab: its own button selects its block; images, type dropdown, Apply/Remove, ads and buy blockers.
            var slot = new GameObject("Custom Slot", typeof(Image), typeof(Button), typeof(CustomBlocks));
            var cb = slot.GetComponent<CustomBlocks>();
            cb.slotBtn = slot.GetComponent<Button>();
            cb.title = Host.Child<TextMeshProUGUI>(slot.transform, "Title");
            cb.normalImage = Hidden(Host.Child(slot.transform, "Normal Image", typeof(Image)));
            cb.altImage = Hidden(Host.Child(slot.transform, "Alt Image", typeof(Image)));
            cb.normalUnavailable = Hidden(Host.Child(slot.transform, "Normal Unavailable", typeof(Image)));
            cb.altUnavailable = Hidden(Host.Child(slot.transform, "Alt Unavailable", typeof(Image)));
            cb.apply = Host.Child<Button>(slot.transform, "Apply");
            cb.remove = Host.Child<Button>(slot.transform, "Remove");

            var dropdown = cb.dropdown = Host.Child<TMP_Dropdown>(slot.transform, "Type");
            dropdown.AddOptions(new List<string> { "Blocks", "Props", "Backgrounds", "Specials" });
            dropdown.captionText = Host.Child<TextMeshProUGUI>(dropdown.transform, "Label");
            dropdown.RefreshShownValue();
            var template = Host.Child(dropdown.transform, "Template", typeof(Image));
            dropdown.template = (RectTransform)template.transform;
            var item = Host.Child(template.transform, "Item", typeof(Toggle), typeof(DropdownCheck));
            var check = item.GetComponent<DropdownCheck>();
            Host.Set(check, "itemToggle", item.GetComponent<Toggle>());
            Host.Set(check, "text", Host.Child<TextMeshProUGUI>(item.transform, "Item Label"));
            Host.Set(check, "ori", new Color(0.2f, 0.2f, 0.2f));
            Host.Set(check, "selected", new Color(1f, 0.6f, 0f));
            template.SetActive(false);

            cb.adsBlock = Hidden(Host.Child(slot.transform, "Ads Blocker", typeof(Image)));
            cb.adsBtn = Host.Child<Button>(cb.adsBlock.transform, "Watch Ads");
            cb.remainding = Host.Child<TextMeshProUGUI>(cb.adsBlock.transform, "Remaining");
            cb.buyBlock = Hidden(Host.Child(slot.transform, "Buy Blocker", typeof(Image)));
            cb.iap = Host.Child(cb.buyBlock.transform, "Unlock", typeof(Button), typeof(IAPButton)).GetComponent<IAPButton>();
            cb.iap.productId = "tool_pro";
            cb.buyText = Host.Child<TextMeshProUGUI>(cb.buyBlock.transform, "Buy Text");
            cb.dir = new List<string>();
            logic.slotPrefab = Host.Prefab(slot);

            // The remove prompt that every slot's Remove opens.
            var prompts = Host.Child<PromptStorer>(canvas, "Prompt Panel");
            prompts.removePrompt = Hidden(Host.Child(prompts.transform, "Remove Prompt", typeof(Image)));
            Label(prompts.removePrompt.transform, "Remove Question", "Remove this custom block and every placed one?");
            prompts.removeYes = Host.Child<Button>(prompts.removePrompt.transform, "Remove Yes");
            prompts.removeNo = Host.Child<Button>(prompts.removePrompt.transform, "Remove No");
        }
    }
}
