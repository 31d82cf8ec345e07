/*
 * A read-only Json.NET converter lets values declared as MultiTimer be deserialized as a concrete
 * subclass. ReadJson buffers the whole object into a JObject so the Type field can be inspected
 * before any instance exists. It then populates the chosen instance from a fresh reader over that
 * same buffered object.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MultiTimerZ.Model
{
    /// <summary>
    /// Makes a CountdownTimer or an AlarmClock from the saved Type and fills it from the JSON.
    /// </summary>
    public class MultiTimerCreationConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(MultiTimer);
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JObject saved = JObject.Load(reader);
            MultiTimer timer;
            // Any Type other than "AlarmClock", including a missing field that casts to null,
            // yields a CountdownTimer.
            if ((string)saved["Type"] == "AlarmClock")
                timer = new AlarmClock();
            else
                timer = new CountdownTimer();
            serializer.Populate(saved.CreateReader(), timer);
            return timer;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
