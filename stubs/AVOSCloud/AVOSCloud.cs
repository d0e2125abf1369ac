// Stand-in for the LeanCloud sign-in service SDK (AVOSCloud): there is no account server here, so
// every log-in is refused and every query fails (faulted tasks).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AVOSCloud
{
    public class AVObject
    {
        public string ObjectId { get; protected set; }
        public T Get<T>(string key) { return default(T); }
    }

    public class AVUser : AVObject
    {
        public static Task<AVUser> LogInAsync(string userName, string password)
        {
            return Task.FromException<AVUser>(new InvalidOperationException("sign-in refused: no account service"));
        }
    }

    public class AVQuery<T> where T : AVObject
    {
        public AVQuery(string className) { }
        public AVQuery<T> WhereEqualTo(string key, object value) { return this; }

        public Task<IEnumerable<T>> FindAsync()
        {
            return Task.FromException<IEnumerable<T>>(new InvalidOperationException("query refused: no account service"));
        }
    }
}
