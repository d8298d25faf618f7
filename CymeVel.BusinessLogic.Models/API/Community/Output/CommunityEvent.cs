/*
 * Describes one community event card. It holds display text, images, a link, and the date and
 * place as plain strings, plus a click behaviour enum and flags that choose which parts to show.
 * Date is a string, so no date parsing or checking happens here. Two Action delegates without JSON
 * attributes sit alongside the data for callers to attach behaviour.
 */
using System;
using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.BusinessLogic.Models.Enums;

namespace CymeVel.BusinessLogic.Models.API.Community.Output
{
    public class CommunityEvent : BaseModel
    {
        /// <summary>
        /// OrderNumber and IsFeatured are only stored; no ordering or featuring logic lives in this
        /// class.
        /// </summary>
        [JsonProperty(PropertyName = "orderNumber")]
        public int OrderNumber { get; set; }

        [JsonProperty(PropertyName = "isFeatured")]
        public bool IsFeatured { get; set; }

        [JsonProperty(PropertyName = "imageUrl")]
        public string ImageUrl { get; set; }

        [JsonProperty(PropertyName = "smallImageUrl")]
        public string SmallImageUrl { get; set; }

        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }

        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        [JsonProperty(PropertyName = "shortDescription")]
        public string ShortDescription { get; set; }

        [JsonProperty(PropertyName = "link")]
        public string Link { get; set; }

        [JsonProperty(PropertyName = "date")]
        public string Date { get; set; }

        [JsonProperty(PropertyName = "place")]
        public string Place { get; set; }

        [JsonProperty(PropertyName = "showGradient")]
        public bool ShowGradient { get; set; }

        [JsonProperty(PropertyName = "showLink")]
        public bool ShowLink { get; set; }

        [JsonProperty(PropertyName = "clickBehavior")]
        public CommunityEventClickBehavior ClickBehavior { get; set; }

        /// <summary>
        /// The property is named TitleFontSize but binds to the key titleMobileFontSize, so the
        /// attribute, not the name, decides which value arrives.
        /// </summary>
        [JsonProperty(PropertyName = "titleMobileFontSize")]
        public int TitleFontSize { get; set; }

        [JsonProperty(PropertyName = "showTitle")]
        public bool ShowTitle { get; set; }

        [JsonProperty(PropertyName = "showDate")]
        public bool ShowDate { get; set; }

        [JsonProperty(PropertyName = "showPlace")]
        public bool ShowPlace { get; set; }

        [JsonProperty(PropertyName = "showShortDescription")]
        public bool ShowShortDescription { get; set; }

        /// <summary>
        /// Animate and ClearAnimation are plain delegates that start null, so callers should invoke
        /// them with a null check such as Animate?.Invoke().
        /// </summary>
        public Action Animate { get; set; }

        public Action ClearAnimation { get; set; }
    }
}
