using System;
using Xunit;

namespace ResultView.Tests
{
    public class PubFuncTests
    {
        [Fact]
        public void SubStringBCutsByEucKrBytes()
        {
            Assert.Equal("bc", PubFunc.SubStringB("abcd", 1, 2));
            // 가나다라: two bytes a letter; an end inside 다 leaves it out
            Assert.Equal("가나", PubFunc.SubStringB("가나다라", 0, 5));
            // a start inside 가 moves to 나, and the length shrinks by one
            Assert.Equal("나", PubFunc.SubStringB("가나다라", 1, 4));
            // A negative start and an over-long length both clamp, returning the whole string.
            Assert.Equal("a가", PubFunc.SubStringB("a가", -3, 99));
            Assert.Equal("", PubFunc.SubStringB("abcd", 9, 2));
            Assert.Equal("", PubFunc.SubStringB("", 0, 2));
        }

        [Fact]
        public void SetinivalueWritesWhatGetinivalueReads()
        {
            // Fresh values on each run, so leftovers from an earlier run cannot satisfy the
            // asserts.
            string path = Guid.NewGuid().ToString(), count = Guid.NewGuid().ToString();
            PubFunc.Setinivalue("결과", "경로", "D:\\판정");
            PubFunc.Setinivalue("결과", "개수", count);
            PubFunc.Setinivalue("설정", "경로", path);
            // Rewriting a key replaces its value, while the same key in another section keeps its
            // own.
            PubFunc.Setinivalue("결과", "경로", path + "판정");
            Assert.Equal(path + "판정", PubFunc.Getinivalue("결과", "경로"));
            Assert.Equal(count, PubFunc.Getinivalue("결과", "개수"));
            Assert.Equal(path, PubFunc.Getinivalue("설정", "경로"));
            Assert.Equal("", PubFunc.Getinivalue("결과", "없음"));
        }
    }
}
