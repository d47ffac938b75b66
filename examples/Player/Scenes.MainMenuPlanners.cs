// Scene 0, the planners part: the planner list (Menu on "Middle Panel", the planner-slot prefab), the name and delete
// prompts, the update panel (VersionChecker), the shop's purchase buttons and the redeem panel (PurchaseFulfillment).
using System.Linq;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// Builds the planner list, its prompts, the update panel and the shop on a second canvas.
        /// Menu is captured by Wired, so every Wired call comes after menu exists.
        /// </summary>
        static partial void MainMenuPlanners()
        {
            new GameObject("Main Camera", typeof(Camera)).transform.position = new Vector3(0, 0, -10);

            // Screen-space canvas: its centre is the screen's, its children's rects are in pixels.
            var canvas = new GameObject("Menu Canvas", typeof(CanvasScaler)).transform;
            // Centres the canvas on the screen: on 1920x1080 it sits at (960, 540), so child rects
            // are measured in pixels from the middle.
            canvas.position = new Vector3(Screen.width / 2f, Screen.height / 2f);

            // Planner list, New planner (name prompt), Set creator, loading slider.
            var menu = Host.Child<Menu>(canvas, "Middle Panel");
            Host.Set(menu, "canvas", canvas.GetComponent<CanvasScaler>());
            Host.Set(menu, "grid", Host.Child(menu.transform, "Grid", typeof(GridLayoutGroup)));
            Host.Set(menu, "version", Label(menu.transform, "Version", ""));
            Host.Set(menu, "loading", Hidden(Host.Child(menu.transform, "Loading", typeof(Slider))));
            // Wired buttons bind to Menu methods by name: New calls NewClick, and Set creator
            // calls NewSet.
            Wired(menu.transform, "New", "NewClick");
            Wired(menu.transform, "Set creator", "NewSet");
            menu.namePrompt = Hidden(Host.Child(menu.transform, "Name Prompt", typeof(Image)));
            Label(menu.namePrompt.transform, "Title", "Planner name");
            menu.nameInput = Host.Child<TMP_InputField>(menu.namePrompt.transform, "Name");
            // Inside the name prompt, Create calls SetName and Cancel calls CancelName.
            menu.createBtn = Wired(menu.namePrompt.transform, "Create", "SetName");
            menu.cancelBtn = Wired(menu.namePrompt.transform, "Cancel", "CancelName");
            menu.errorText = Hidden(Label(menu.namePrompt.transform, "Error", "Please enter a name").gameObject);
            // Loaded by Resources path under "Menu/"; Resources.Load gives null when no asset has
            // that path.
            menu.exampleImg = Resources.Load<Texture2D>("Menu/Example");
            menu.exampleImg1 = Resources.Load<Texture2D>("Menu/Example1");
            menu.exampleText = Resources.Load<TextAsset>("Menu/readme");

            // One slot per planner: PlannerSlot below the root that Menu names after the file.
            var slot = Host.Prefab(new GameObject("Slot", typeof(Image)));
            // PlannerSlot sits on the "Planner" child of each slot's root, which is why the
            // commands address one slot as "RootName/Planner".
            var plannerSlot = Host.Child<PlannerSlot>(slot.transform, "Planner");
            // The slot's image child also carries a Button; only the Image goes to imageHolder.
            Host.Set(plannerSlot, "imageHolder", Host.Child(plannerSlot.transform, "Image", typeof(Image), typeof(Button)).GetComponent<Image>());
            Host.Set(plannerSlot, "deletebtn", Host.Child<Button>(plannerSlot.transform, "Delete"));
            Host.Set(menu, "prefab", slot);

            // Delete prompt: closes on a click outside it and its buttons.
            var prompt = Hidden(Host.Child(canvas, "Delete Prompt", typeof(Image), typeof(PromptCheck)));
            ((RectTransform)prompt.transform).sizeDelta = new Vector2(400, 250);
            Label(prompt.transform, "Question", "Delete this planner?");
            var yes = Host.Child<Button>(prompt.transform, "Yes");
            var no = Host.Child<Button>(prompt.transform, "No");
            // Yes sits left of centre and No right of it, both 80 pixels below the middle.
            yes.transform.localPosition = new Vector3(-100, -80);
            no.transform.localPosition = new Vector3(100, -80);
            // PromptCheck and Menu receive the same Yes and No buttons.
            Host.Set(prompt.GetComponent<PromptCheck>(), "panel", prompt);
            Host.Set(prompt.GetComponent<PromptCheck>(), "yesBtn", yes);
            Host.Set(prompt.GetComponent<PromptCheck>(), "noBtn", no);
            Host.Set(menu, "prompt", prompt);
            Host.Set(menu, "yesBtn", yes);
            Host.Set(menu, "noBtn", no);

            // Update panel.
            var checker = Host.Child<VersionChecker>(canvas, "Version Checker");
            var update = Hidden(Host.Child(checker.transform, "Update Panel", typeof(Image)));
            Host.Set(checker, "updatePanel", update);
            Host.Set(checker, "updateText", Label(update.transform, "Update Text", ""));

            // Shop buttons (store purchases) and the redeem panel.
            var purchases = Host.Child<PurchaseFulfillment>(canvas, "Purchase Fulfillment");
            // Each pair names the shop button and the PurchaseFulfillment method called on
            // success; the product id is the lower-cased name, so "Pro" becomes "pro".
            var shop = new[] { ("Upgrade", "UpgradeThanks"), ("Pro", "ProThanks"), ("Lite", "LiteThanks") }.Select(p =>
            {
                var iap = Host.Child(purchases.transform, p.Item1, typeof(Button), typeof(IAPButton)).GetComponent<IAPButton>();
                iap.productId = p.Item1.ToLowerInvariant();
                iap.onPurchaseComplete.AddPersistentListener(purchases, p.Item2);
                // Every failed purchase calls the same Failed method.
                iap.onPurchaseFailed.AddPersistentListener(purchases, "Failed");
                return iap.gameObject;
            }).ToList();
            // The Upgrade button, first in the list, starts hidden.
            shop[0].SetActive(false);
            Host.Set(purchases, "buttons", shop);
            // The thanks prefab holds a Shadow child that carries its own label.
            var thanks = Host.Prefab(new GameObject("Thanks", typeof(TextMeshProUGUI)));
            Label(Host.Child(thanks.transform, "Shadow", typeof(Image)).transform, "Shadow Text", "");
            Host.Set(purchases, "prefab", thanks);
            Host.Set(purchases, "canvas", canvas);
            purchases.redeemObj = Hidden(Host.Child(purchases.transform, "Redeem Panel", typeof(Image)));
            Label(purchases.redeemObj.transform, "Title", "Redeem a key");
            purchases.input = Host.Child<TMP_InputField>(purchases.redeemObj.transform, "Key");
            purchases.redeem = Host.Child<Button>(purchases.redeemObj.transform, "Redeem");
            purchases.notice = Label(purchases.redeemObj.transform, "Notice", "");

            // A button whose OnClick list (set in the editor) calls a Menu method.
            Button Wired(Transform parent, string name, string method)
            {
                // Creates the button under parent and binds its click to the named Menu method.
                var b = Host.Child<Button>(parent, name);
                b.onClick.AddPersistentListener(menu, method);
                return b;
            }
        }
    }
}
