/*
 * Builds the event letter request. The caller's letter index and completion value are sent under
 * eventReq after the shared token and account sequence, and the reply is bound to
 * NetRecive.ObtainLetter.
 */
namespace NetQuery
{
    // ゴールしてイベント Seasonクエリ作成
    public class ObtainLetter : NetQueryData
    {
        // コンストラクタ.
        public ObtainLetter()
        {
            SetupParam("/event/letter/ObtainLetter/", new NetRecive.ObtainLetter(), NetDispatcher.eHTTPMethodType.POST );
        }

        // リクエストの送信データ作成.
        public void BuildBody(string letterIndex, int completedValue)
        {
            // リクエストをJSON形式で作成.
            json.WriteObjectStart();
            {
                json.WritePropertyName( "eventReq" );
                json.WriteObjectStart();
                {

                    // 共通データの作成.
                    Generic_HTTP.PushToken( json );
                    Generic_HTTP.PushAccuntSeq( json );

                    // letterIndex is a string and is written as a JSON string, while
                    // completedValue is written as a number under the key completeValue.
                    json.WritePropertyName( "letterCharIndex" );
                    json.Write(letterIndex);

                    json.WritePropertyName("completeValue");
                    json.Write(completedValue);
                }
                json.WriteObjectEnd();
            }
            json.WriteObjectEnd();
        }

        public void Build(string letterIndex, int completedValue)
        {
            BuildBody(letterIndex, completedValue);
        }
    }
}
